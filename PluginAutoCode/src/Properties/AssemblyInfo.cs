// 插件类
[assembly: Jalvimex.LispEdit.PluginClass(typeof(Plugin_AutoCode.AutoCode))]
