/*
 * Checks the array helpers and the name-keyed serialization round trip, using Product as the
 * sample model.
 */
using System;
using System.Linq;
using Solribex.Example;
using Solribex.Serialization;
using Xunit;

namespace Solribex.Tests
{
    public class CoreTests
    {
        [Fact]
        public void ArrayExtensionsConcatFindAndJoin()
        {
            var first = new[] { 1, 2 };
            // Concat returns a new array, so first stays { 1, 2 }; the value 2 then sits at
            // indexes 1 and 3, which the next asserts trace.
            var joined = first.Concat(3, 2);

            Assert.Equal(new[] { 1, 2, 3, 2 }, joined);
            Assert.Equal(new[] { 1, 2 }, first);
            Assert.Equal(1, joined.IndexOf(x => x == 2));
            Assert.Equal(-1, joined.IndexOf(x => x == 9));
            Assert.Equal(new[] { 1, 3 }, joined.IndexesOf(x => x == 2));
            Assert.True(((int[])null).NullableSequenceEqual(null));
            Assert.False(first.NullableSequenceEqual(null));
            Assert.True(first.NullableSequenceEqual(new[] { 1, 2 }));
            Assert.Equal("{ 1, 2, 3, 2 }", joined.StringJoin());
            Assert.Equal("{ }", new int[0].StringJoin());
        }

        [Fact]
        public void SerializableWritesAndReadsBackByName()
        {
            var product = new Product { Code = "P1", Name = "Pencil", Price = null, RegisterNumber = 7 };

            // The info records fields in the order GetObjectData writes them, with the base Code
            // first.
            var info = SerializationInfo.CreateFromInstance(product);
            var copy = new Product();
            copy.SetObjectData(info);

            Assert.Equal(new[] { "Code", "Name", "Price", "RegisterNumber" }, info.Select(f => f.Key));
            // A null Price is still recorded, carrying the decimal? type it was written with.
            Assert.Equal(typeof(decimal?), info.Single(f => f.Key == "Price").Value.Type);
            Assert.Equal("P1", copy.Code);
            Assert.Equal("Pencil", copy.Name);
            Assert.Null(copy.Price);
            Assert.Equal(7, copy.RegisterNumber);
            // Adding a name that already exists is rejected rather than overwritten.
            Assert.Throws<ArgumentException>(() => info.AddValue("Code", "P2"));
        }
    }
}
