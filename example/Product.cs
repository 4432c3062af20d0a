/*
 * Models a product row and its code-only key for the serialization, data and service layers.
 * ProductKey writes and reads just Code. Product overrides both methods, calling the base first so
 * Code leads the field order, then handles its other columns. Column and Table attributes describe
 * the table, FieldNames fixes the column order that ReadDataRecord's index array follows, and
 * ProductService binds both types to the generic service base.
 */
using System.Data;
using Solribex.Data;
using Solribex.SOA;
using Solribex.Serialization;

namespace Solribex.Example
{
    /// <summary>
    /// The key of a product: its code.
    /// </summary>
    public class ProductKey : Serializable
    {
        [Column("Code", DbType.String, PrimaryKey = true)]
        public string Code { get; set; }

        public virtual void GetObjectData(SerializationInfoWriter info)
        {
            info.AddValue("Code", Code);
        }

        public virtual void SetObjectData(SerializationInfoReader info)
        {
            Code = info.GetString("Code");
        }
    }

    /// <summary>
    /// A product row. RegisterNumber is a serial column that the database assigns on insert.
    /// </summary>
    [Table("products")]
    public class Product : ProductKey, NumberedEntity
    {
        /// <summary>
        /// Order matters: ReadDataRecord takes indexes[i] as the record position of the column
        /// named at position i here.
        /// </summary>
        private static readonly string[] _fieldNames = { "Code", "Name", "Price", "RegisterNumber" };

        [Column("Name", DbType.String)]
        public string Name { get; set; }

        [Column("Price", DbType.Decimal)]
        public decimal? Price { get; set; }

        [Column("RegisterNumber", DbType.Int32)]
        public int RegisterNumber { get; set; }

        public string[] FieldNames { get { return _fieldNames; } }

        public override void GetObjectData(SerializationInfoWriter info)
        {
            base.GetObjectData(info);
            info.AddValue("Name", Name);
            info.AddValue("Price", Price);
            info.AddValue("RegisterNumber", RegisterNumber);
        }

        public override void SetObjectData(SerializationInfoReader info)
        {
            base.SetObjectData(info);
            Name = info.GetString("Name");
            // Price is nullable, so a missing price round-trips as null rather than zero.
            Price = info.GetNullableDecimal("Price");
            RegisterNumber = info.GetInt32("RegisterNumber");
        }

        public void ReadDataRecord(IDataRecord record, int[] indexes)
        {
            Code = record.GetString(indexes[0]);
            // Code is the primary key and is read as non-null; Name and Price may be NULL in the
            // table.
            Name = record.GetNullableString(indexes[1]);
            Price = record.GetNullableDecimal(indexes[2]);
            RegisterNumber = record.GetInt32(indexes[3]);
        }

        public override string ToString()
        {
            // A null Price formats as empty text, so a product with no price gives "#3 P3 Eraser "
            // with a trailing space.
            return string.Format("#{0} {1} {2} {3}", RegisterNumber, Code, Name, Price);
        }
    }

    public class ProductService : BasicServiceNumberedEndpoints<Product, ProductKey>
    {
    }
}
