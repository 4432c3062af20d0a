/*
 * A service client whose five CRUD operations each forward straight to a delegate property, so its
 * behavior comes entirely from the endpoints assigned to it. Each call returns the endpoint's task
 * as is. Calling an operation before its endpoint is assigned throws, because a null delegate is
 * invoked. The numbered variant adds one query for records after a given register number.
 */
using System.Threading.Tasks;
using Solribex.Data;

namespace Solribex.SOA
{
    public class BasicServiceEndpoints<TModel, TModelKey>
        : BasicService<TModel, TModelKey>
        where TModel : TModelKey
    {
        public Endpoint<TModel, bool> AddEndpoint { get; set; }
        public Endpoint<Void, TModel[]> GetAllEndpoint { get; set; }
        public Endpoint<TModelKey, TModel> GetByKeyEndpoint { get; set; }
        public Endpoint<TModel, bool> SetEndpoint { get; set; }
        public Endpoint<TModelKey, bool> RemoveEndpoint { get; set; }

        public Task<MessageBody<bool>> Add(TModel model)
        {
            return AddEndpoint(model);
        }

        public Task<MessageBody<TModel[]>> GetAll()
        {
            // Get-all takes no input, so Void.Default is passed as the request.
            return GetAllEndpoint(Void.Default);
        }

        public Task<MessageBody<TModel>> GetByKey(TModelKey key)
        {
            return GetByKeyEndpoint(key);
        }

        public Task<MessageBody<bool>> Set(TModel model)
        {
            return SetEndpoint(model);
        }

        public Task<MessageBody<bool>> Remove(TModelKey key)
        {
            return RemoveEndpoint(key);
        }
    }

    public class BasicServiceNumberedEndpoints<TModel, TModelKey>
        : BasicServiceEndpoints<TModel, TModelKey>, BasicServiceNumbered<TModel, TModelKey>
        where TModel : TModelKey, NumberedEntity
    {
        /// <summary>
        /// Left null unless assigned separately, because BasicServiceBuilder's initializer does not
        /// set it.
        /// </summary>
        public Endpoint<int, TModel[]> GetAllAfterRegisterNumberEndpoint { get; set; }

        public Task<MessageBody<TModel[]>> GetAllAfterRegisterNumber(int regNumber)
        {
            return GetAllAfterRegisterNumberEndpoint(regNumber);
        }
    }
}
