using Solribex.Data;
using Solribex.Serialization;
using System.Data;
using System;
using System.Collections.Generic;

namespace Solribex.SOA.Transport.Database
{
    /// <summary>
    /// Builds request encoders that add parameters to a command. An encoder may add nothing, one
    /// named scalar, the serialized fields of a Serializable object, or array items numbered from
    /// 1. For object encoders, the field names and DbTypes are found once from a fresh instance.
    /// The values are read from each request when it is encoded.
    /// </summary>
    public static class ParametersEncoder
    {
        public static EncodeRequest<Request> MakeSingleParameterEncoder<Request>(string paramName)
        {
            // The DbType is resolved once from the type parameter, not from each runtime value.
            DbType dbType = DbTypeConverter.GetDbType(typeof(Request));
            return (Request req, IDbCommand cmd) => cmd.Parameters.Add(cmd.CreateParameter(paramName, req, dbType));
        }

        public static EncodeRequest<Void> MakeEncoder()
        {
            return (Void req, IDbCommand cmd) => { };
        }
        
        public static EncodeRequest<Request> MakeEncoder<Request>() where Request : Serializable, new()
        {
            return MakeEncoder<Request>(null);
        }

        public static EncodeRequest<Request> MakeEncoder<Request>(Func<string, bool> predicate) where Request : Serializable, new()
        {
            SerializationInfo info = new SerializationInfo();
            // The field names and declared types come from a newly constructed Request, before any
            // real request is seen.
            new Request().GetObjectData(info);

            var sqlParameters = new List<KeyValuePair<string, DbType>>(info.Count);

            foreach (var item in info)
            {
                // A null predicate keeps every field. BasicServiceBuilder passes one that drops
                // the register-number column.
                if (predicate == null || predicate(item.Key))
                    sqlParameters.Add(new KeyValuePair<string, DbType>(item.Key, DbTypeConverter.GetDbType(item.Value.Type)));
            }

            return (req, cmd) =>
            {
                var requestInfo = new SerializationInfo();
                req.GetObjectData(requestInfo);

                var parameters = cmd.Parameters;
                foreach (var item in sqlParameters)
                {
                    // Each value is looked up by a field name found at build time.
                    var val = requestInfo.GetValue(item.Key, typeof(object));
                    parameters.Add(cmd.CreateParameter(item.Key, val, item.Value));
                }
            };
        }
        
        /// <summary>
        /// Parameters are named "1", "2" and so on in array order, the same numbering
        /// FormatArrayParameters uses.
        /// </summary>
        public static EncodeRequest<Request[]> MakeArrayEncoder<Request>(DbType dbType)
        {
            return (Request[] req, IDbCommand cmd) =>
            {
                var parameters = cmd.Parameters;
                var i = 1;
                foreach (var item in req)
                {
                    parameters.Add(cmd.CreateParameter(i.ToString(), item, dbType));
                    i++;
                }
            };
        }

        public static string[] FormatArrayParameters(int count, SqlSyntax sqlSyntax)
        {
            var result = new string[count];
            var fact = new SqlQueryFactory(sqlSyntax);

            for (int i = 0; i < count;)
            {
                // The pre-increment advances i, so slot 0 gets parameter 1. For example, count 3
                // formats 1, 2 and 3 through SqlParameter, and count 0 returns an empty array.
                result[i] = string.Format(fact.SqlParameter, ++i);
            }

            return result;
        }
    }
}
