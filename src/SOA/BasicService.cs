/*
 * Asynchronous CRUD service contract whose calls answer with a MessageBody; TModel derives from
 * TModelKey, so a full model can be passed as its own key.
 */
using System.Threading.Tasks;
using Solribex.Data;

namespace Solribex.SOA
{
    public interface BasicService<TModel, TModelKey> where TModel : TModelKey
    {
        Task<MessageBody<bool>> Add(TModel model);
        Task<MessageBody<TModel[]>> GetAll();
        Task<MessageBody<TModel>> GetByKey(TModelKey key);
        Task<MessageBody<bool>> Set(TModel model);
        Task<MessageBody<bool>> Remove(TModelKey key);
    }

    /// <summary>
    /// Models must also be NumberedEntity, which supplies the RegisterNumber that the extra query
    /// compares against.
    /// </summary>
    public interface BasicServiceNumbered<TModel, TModelKey> : BasicService<TModel, TModelKey> where TModel : TModelKey, NumberedEntity
    {
        /// <summary>
        /// Return the rows whose number is greater than the given parameter
        /// </summary>
        Task<MessageBody<TModel[]>> GetAllAfterRegisterNumber(int regNumber);
    }
}
