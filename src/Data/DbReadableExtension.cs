/*
 * Looks up the ordinal of each FieldNames entry in the record, so indexes[i] belongs to
 * FieldNames[i], in the form ReadDataRecord takes.
 */
using System.Data;

namespace Solribex.Data
{
    public static class DbReadableExtension
    {
        public static int[] MapColumnsIndexes(this DbReadable data, IDataRecord record)
        {
            var names = data.FieldNames;
            int[] indexes = new int[names.Length];
            for (int i = 0; i < indexes.Length; ++i)
                indexes[i] = record.GetOrdinal(names[i]);
            return indexes;
        }
    }
}
