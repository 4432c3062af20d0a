/*
 * Builds database-backed CRUD clients. It reads the model's table name and column lists, fills SQL
 * templates for insert, select-all, select-by-key, update and delete, and wraps each statement in
 * a reader or non-query client. Their endpoints are then assigned onto a new service. The SQL is
 * formatted once at build time; only parameter values change per call. The numbered builder reuses
 * the basic one, then adds a select of rows whose register number exceeds a parameter.
 */
using System;
using System.Data.Common;
using Solribex.Data;
using Solribex.Serialization;

namespace Solribex.SOA.Transport.Database
{
    public static class BasicServiceBuilder
    {
        /// <summary>
        /// Removes the register-number column from the insert and update column lists and from
        /// their encoders, so neither statement writes that column.
        /// </summary>
        static readonly Func<string, bool> FilterIgnoreRegisterNumber = (p) => p != SqlQueryFactory.REGISTER_NUMBER_COLUMNNAME;

        /// <summary>
        /// Placeholders are {0} table, {1} column or SET list and {2} filter. In the delete
        /// template, {1} is the filter.
        /// </summary>
        const string SQLGetAll = "SELECT {1} FROM {0}";
        const string SQLGetByKey = "SELECT {1} FROM {0} WHERE {2}";
        const string SQLInsert = "INSERT INTO {0} ({1}) VALUES ({2})";
        const string SQLDelete = "DELETE FROM {0} WHERE {1}";
        const string SQLUpdate = "UPDATE {0} SET {1} WHERE {2}";

        public static TService MakeClient<TService, TModel, TModelKey>(DbConnection dbConnection, SqlSyntax sqlSyntax)
            where TService : BasicServiceEndpoints<TModel, TModelKey>, new()
            where TModel : TModelKey, DbReadable, Serializable, new()
            where TModelKey : Serializable, new()
        {
            var tableName = SchemaExplorer.QueryTableName(typeof(TModel));
            var sqlFactory = new SqlQueryFactory(sqlSyntax);
            var columnList = sqlFactory.MakeColumnList<TModel>();
            var updateColumnList = sqlFactory.MakeUpdateColumnList<TModel>(FilterIgnoreRegisterNumber);
            // The WHERE clause is built from the key type's columns and shared by get-by-key,
            // update and delete. Get-by-key and delete bind it with an encoder over the key's
            // fields. Update binds it from the model's own fields.
            var filter = sqlFactory.MakeFilterFromColumns<TModelKey>();

            var sqlInsert = string.Format(SQLInsert,
                                            tableName,
                                            sqlFactory.MakeColumnList<TModel>(FilterIgnoreRegisterNumber),
                                            sqlFactory.MakeColumnsPlaceholders<TModel>(FilterIgnoreRegisterNumber));
            // Add reports true only when exactly one row was inserted.
            var addEndpoint = new ClientNonQuery<TModel>(dbConnection, sqlInsert,
                                                                        ParametersEncoder.MakeEncoder<TModel>(FilterIgnoreRegisterNumber))
                                                            .EndpointOneRow();

            var sqlGetAll = string.Format(SQLGetAll, tableName, columnList);
            // Get-all has no request data, so its encoder adds no parameters.
            var getAllEndpoint = new ClientReader<Void, TModel>(dbConnection, sqlGetAll, ParametersEncoder.MakeEncoder(),
                                                                                         ReaderDecoder.MakeDecoder<TModel>())
                                                            .EndpointToArray();

            var sqlGetByKey = string.Format(SQLGetByKey, tableName, columnList, filter);
            // Reads at most one row. If no row matches, it yields default TModel with no error.
            var getByKeyEndpoint = new ClientReader<TModelKey, TModel>(dbConnection, sqlGetByKey, ParametersEncoder.MakeEncoder<TModelKey>(),
                                                                                                    ReaderDecoder.MakeDecoder<TModel>())
                                                            .EndpointToFirst();

            var sqlRemove = string.Format(SQLDelete, tableName, filter);
            var removeEndpoint = new ClientNonQuery<TModelKey>(dbConnection, sqlRemove, ParametersEncoder.MakeEncoder<TModelKey>())
                                                            .EndpointOneRow();

            var sqlSet = string.Format(SQLUpdate, tableName, updateColumnList, filter);
            // The update uses one encoder for both the SET list and the filter values, built from
            // the model without its register number.
            var setEndpoint = new ClientNonQuery<TModel>(dbConnection, sqlSet,
                                                                        ParametersEncoder.MakeEncoder<TModel>(FilterIgnoreRegisterNumber))
                                                            .EndpointOneRow();

            // Only these five endpoints are assigned. Any other endpoint on TService stays as its
            // constructor left it.
            return new TService
            {
                AddEndpoint = addEndpoint,
                GetAllEndpoint = getAllEndpoint,
                GetByKeyEndpoint = getByKeyEndpoint,
                SetEndpoint = setEndpoint,
                RemoveEndpoint = removeEndpoint
            };
        }
    }

    public static class BasicServiceNumberedBuilder
    {
        /// <summary>
        /// Uses a strict greater-than, so the given register number itself is excluded. {3} is the
        /// parameter placeholder.
        /// </summary>
        const string SQL_GET_AFTER_REGISTERNUMBER = "SELECT {1} FROM {0} WHERE {2} > {3}";

        public static TService MakeClient<TService, TModel, TModelKey>(DbConnection dbConnection, SqlSyntax sqlSyntax)
            where TService : BasicServiceNumberedEndpoints<TModel, TModelKey>, new()
            where TModel : TModelKey, NumberedEntity, Serializable, new()
            where TModelKey : Serializable, new()
        {
            // Builds the five basic endpoints first. The table name and column list are then
            // recomputed for the extra query.
            var service = BasicServiceBuilder.MakeClient<TService, TModel, TModelKey>(dbConnection, sqlSyntax);


            var tableName = SchemaExplorer.QueryTableName(typeof(TModel));
            var sqlFactory = new SqlQueryFactory(sqlSyntax);
            var columnList = sqlFactory.MakeColumnList<TModel>();
            // The placeholder is the SqlParameter format applied to the register-number column
            // name. The single-parameter encoder below uses that same name.
            var sqlGetAllAfterRegisterNumber = string.Format(SQL_GET_AFTER_REGISTERNUMBER, tableName, columnList, SqlQueryFactory.REGISTER_NUMBER_COLUMNNAME,
                                                    string.Format(sqlFactory.SqlParameter, SqlQueryFactory.REGISTER_NUMBER_COLUMNNAME));
            service.GetAllAfterRegisterNumberEndpoint = new ClientReader<int, TModel>(dbConnection, sqlGetAllAfterRegisterNumber,
                                                                                    ParametersEncoder.MakeSingleParameterEncoder<int>(SqlQueryFactory.REGISTER_NUMBER_COLUMNNAME),
                                                                                    ReaderDecoder.MakeDecoder<TModel>())
                                                                .EndpointToArray();
            return service;
        }
    }
}
