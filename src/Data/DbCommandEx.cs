/*
 * Extension that builds a named, typed command parameter; it is only returned, so the caller must
 * add it to cmd.Parameters.
 */
using System;
using System.Data;

namespace Solribex.Data
{
    public static class DbCommandEx
    {
        public static IDbDataParameter CreateParameter(this IDbCommand cmd, string name, object value, DbType dbType)
        {
            IDbDataParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            // A null value becomes DBNull.Value, the form ADO.NET uses for a database null.
            p.Value = value == null ? DBNull.Value : value;
            p.DbType = dbType;
            return p;
        }
    }
}
