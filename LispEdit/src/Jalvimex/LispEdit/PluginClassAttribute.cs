/*
 * Marks, at assembly level, a type that Plugin.LoadPlugins should create and start. One assembly
 * may carry several of these, and a type that does not derive from Plugin is skipped. The type
 * needs a public parameterless constructor.
 */
using System;
using System.Runtime.CompilerServices;

namespace Jalvimex.LispEdit
{
    //插件元素特性
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
    public sealed class PluginClassAttribute : Attribute
    {
        private Type type;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PluginClassAttribute(Type type)
        {
            this.Type = type;
        }
        public Type Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.type;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.type = value;
            }
        }
    }
}
