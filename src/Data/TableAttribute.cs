/*
 * Names the database table of an entity class; QueryTableName reads it, including from base
 * classes.
 */
using System;

namespace Solribex.Data
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class TableAttribute : Attribute
    {
        private readonly string name;

        public TableAttribute(string name)
        {
            this.name = name;
        }

        public string Name { get { return name; } }
    }
}
