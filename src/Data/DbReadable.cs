/*
 * Contracts for entities filled from a data record: FieldNames lists the columns read,
 * ReadDataRecord gets their ordinals, and the derived interfaces add a register number or
 * timestamps.
 */
using System.Data;

namespace Solribex.Data
{
    public interface DbReadable
    {
        string[] FieldNames { get; }
        void ReadDataRecord(IDataRecord record, int[] indexes);
    }

    public interface NumberedEntity : DbReadable
    {
        int RegisterNumber { get; set; }
    }

    public interface TrackableEntity : DbReadable
    {
        System.DateTime CreatedAt { get; set; }
        System.DateTime UpdatedAt { get; set; }
        System.DateTime DeletedAt { get; set; }
    }
}
