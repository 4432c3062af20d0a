/*
 * Contract for types that write their fields to a SerializationInfoWriter and read them back from
 * a SerializationInfoReader.
 */
namespace Solribex.Serialization
{
    public interface Serializable
    {
        void GetObjectData(SerializationInfoWriter info);
        void SetObjectData(SerializationInfoReader info);
    }
}
