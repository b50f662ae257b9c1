/*
 * Declares two attributes that store their constructor arguments and expose them through read-only
 * properties: one gives a method a Lua function name and help text, the other gives a class or
 * struct a namespace string.
 */
using System;

namespace VelleVan
{
    [AttributeUsage(AttributeTargets.Method)]
    public class SiCLuaFunctionAttribute : Attribute
    {
        private string function;
        private string help;

        public SiCLuaFunctionAttribute(string function, string help)
        {
            this.function = function;
            this.help = help;
        }

        public string Function
        {
            get { return function; }
        }

        public string Help
        {
            get { return help; }
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class SiCLuaAutoRegisterAttribute : Attribute
    {
        private string nameSpace;

        public SiCLuaAutoRegisterAttribute(string nameSpace)
        {
            this.nameSpace = nameSpace;
        }

        public string NameSpace
        {
            get { return nameSpace; }
        }
    }
}
