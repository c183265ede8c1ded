// 插件类
[assembly: Jalvimex.LispEdit.PluginClass(typeof(PluginMain.PluginMain))]
