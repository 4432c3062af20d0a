/*
 * Builds SQL fragments for a Serializable entity type: comma-separated column lists, "col = param"
 * SET lists, value placeholders and AND filters, with parameters in the syntax picked at
 * construction. Column names come from the SerializationInfo that GetObjectData writes for a new
 * T, which LoadType caches per type in _siCol on first use. Every Make method walks that same
 * cached info, so fragments built for one type with the same predicate list columns in the same
 * order. Dispose clears the cache, and later calls rebuild it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Solribex.Serialization;

namespace Solribex.Data
{
    public enum SqlSyntax
    {
        SqlServer,
        Odbc,
        MySql,
        PostgreSql
    }

    public class SqlQueryFactory : IDisposable
    {
        public const string REGISTER_NUMBER_COLUMNNAME = "RegisterNumber";
        /// <summary>
        /// {0} takes the column name; the positional ODBC ? has no slot, so string.Format leaves it
        /// unchanged.
        /// </summary>
        private const string SQLSERVER_PARAMETER = "@{0}";
        private const string ODBC_PARAMETER = "?";
        private const string MYSQL_PARAMETER = "?{0}";
        private const string POSTGRESQL_PARAMETER = ":{0}";

        private readonly SqlSyntax _sqlSyntax;
        private readonly string _sqlParameter;
        private readonly Dictionary<Type, SerializationInfo> _siCol;

        //
        // CONSTRUCTORS
        // ------------------------------------------------------------
        public SqlQueryFactory(SqlSyntax sqlSyntax)
        {
            _sqlSyntax = sqlSyntax;
            _siCol = new Dictionary<Type, SerializationInfo>();

            // A value outside the four named members, such as one cast from an int, throws.
            switch (sqlSyntax)
            {
                case SqlSyntax.SqlServer:
                    _sqlParameter = SQLSERVER_PARAMETER;
                    break;
                case SqlSyntax.Odbc:
                    _sqlParameter = ODBC_PARAMETER;
                    break;
                case SqlSyntax.MySql:
                    _sqlParameter = MYSQL_PARAMETER;
                    break;
                case SqlSyntax.PostgreSql:
                    _sqlParameter = POSTGRESQL_PARAMETER;
                    break;
                default:
                    throw new NotImplementedException(string.Format("SQL syntax not supported: {0}", sqlSyntax));
            }
        }


        //
        // PUBLIC
        // ------------------------------------------------------------
        public string SqlParameter { get { return _sqlParameter; } }

        /// <summary>
        /// The column set is whatever GetObjectData writes for a default-constructed T, and it is
        /// reused for every later call with T.
        /// </summary>
        private void LoadType<T>() where T : Serializable, new()
        {
            Type t = typeof(T);
            if (_siCol.ContainsKey(t))
                return;

            var si = SerializationInfo.CreateFromInstance<T>(new T());
            _siCol.Add(t, si);
        }

        public string MakeColumnList<T>() where T : Serializable, new()
        {
            return MakeColumnList<T>(null);
        }

        /// <summary>
        /// predicate gets each column name, and null keeps all; for columns Id and Name this gives
        /// "Id, Name", and it gives an empty string when nothing passes.
        /// </summary>
        public string MakeColumnList<T>(Func<string, bool> predicate) where T : Serializable, new()
        {
            this.LoadType<T>();
            SerializationInfo si = _siCol[typeof(T)];
            List<string> l = new List<string>(si.Count);
            foreach (var f in si)
                if (predicate == null || predicate(f.Key))
                    l.Add(f.Key);
            return string.Join(", ", l.ToArray());
        }

        public string MakeUpdateColumnList<T>() where T : Serializable, new()
        {
            return MakeUpdateColumnList<T>(null);
        }

        public string MakeUpdateColumnList<T>(Func<string, bool> predicate) where T : Serializable, new()
        {
            const string separator = ", ";
            // Under SqlServer, column Name formats to "Name = @Name, ".
            string piece = "{0} = " + _sqlParameter + separator;
            return MakePlaceholders<T>(predicate, separator, piece);
        }

        /// <summary>
        /// Appends piece once per kept column, then cuts the trailing separator. At least one
        /// column must pass the predicate: with none, sb.Length is 0 and Remove throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string MakePlaceholders<T>(Func<string, bool> predicate, string separator, string piece) where T : Serializable, new()
        {
            this.LoadType<T>();
            SerializationInfo si = _siCol[typeof(T)];
            StringBuilder sb = new StringBuilder(piece.Length * si.Count);
            foreach (var f in si)
                if (predicate == null || predicate(f.Key))
                    sb.Append(string.Format(piece, f.Key));
            // Example: a filter for Id and Name under SqlServer holds "Id = @Id AND Name = @Name
            // AND " and loses its last 5 characters.
            sb.Remove(sb.Length - separator.Length, separator.Length);
            return sb.ToString();
        }

        public string MakeColumnsPlaceholders<T>() where T : Serializable, new()
        {
            return MakeColumnsPlaceholders<T>(null);
        }

        public string MakeColumnsPlaceholders<T>(Func<string, bool> predicate) where T : Serializable, new()
        {
            const string separator = ", ";
            // Under Odbc the piece has no {0}, so three columns give "?, ?, ?".
            string piece = _sqlParameter + separator;
            return MakePlaceholders<T>(predicate, separator, piece);
        }

        public string MakeFilterFromColumns<T>() where T : Serializable, new()
        {
            return MakeFilterFromColumns<T>(null);
        }

        public string MakeFilterFromColumns<T>(Func<string, bool> predicate) where T : Serializable, new()
        {
            const string separator = " AND ";
            string piece = "{0} = " + _sqlParameter + separator;
            return MakePlaceholders<T>(predicate, separator, piece);
        }

        public void Dispose()
        {
            _siCol.Clear();
        }
    }
}
