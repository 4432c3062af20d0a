/*
 * Exercises the service-side building blocks: event levels and messages, middleware chaining, and
 * round-robin load balancing over a subscriber's endpoints. Nop endpoints serve as distinct
 * objects, so Assert.Same checks which one the balancer handed out. FailingSubscriber supplies the
 * error path.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Solribex.SOA;
using Solribex.SOA.Discovery;
using Solribex.SOA.Discovery.LoadBalance;
using Xunit;

namespace Solribex.Tests
{
    public class SOATests
    {
        private class FailingSubscriber : Subscriber<int, int>
        {
            public DataErrorTuple<Endpoint<int, int>[]> Endpoints()
            {
                // Returns an error with code "down" and no endpoints, which the balancer must
                // wrap.
                return new DataErrorTuple<Endpoint<int, int>[]>("down", "Registry is down");
            }
        }

        [Fact]
        public void EventLevelsAndMessages()
        {
            foreach (EventLevel level in Enum.GetValues(typeof(EventLevel)))
            {
                Assert.Equal(level, EventLevelConverter.ParseText(level.GetText()));
            }
            Assert.Equal("info", EventLevel.Information.GetText());
            // Parsing matches the text exactly, so the capitalised "Info" is rejected.
            Assert.Throws<InvalidOperationException>(() => EventLevelConverter.ParseText("Info"));

            // With a code the message reads "code: description"; without one it is the description
            // alone.
            Assert.Equal("database_exception: Error querying from database",
                         new EventEntry(EventLevel.Error, "database_exception", "Error querying from database", null, "svc").Message);
            Assert.Equal("Only text", new EventEntry { Description = "Only text" }.Message);
        }

        [Fact]
        public async Task ChainRunsMiddlewaresInOrder()
        {
            var calls = new List<string>();
            Func<string, Middleware<int, int>> recording = name => next => req =>
            {
                calls.Add(name);
                return next(req);
            };

            // The middleware a is outermost: each middleware records its name and then calls next,
            // so the calls run a, b, c before the Nop endpoint answers.
            var endpoint = recording("a").Chain(recording("b"), recording("c"))(Nop.Endpoint<int, int>());
            var result = await endpoint(1);

            Assert.Equal(new[] { "a", "b", "c" }, calls);
            Assert.Null(result.Error);
        }

        [Fact]
        public void RoundRobinHandsEndpointsOutInTurn()
        {
            var endpoints = new[] { Nop.Endpoint<int, int>(), Nop.Endpoint<int, int>(), Nop.Endpoint<int, int>() };
            var balancer = new RoundRobin<int, int>(new FixedSubscriber<int, int>(endpoints));

            foreach (var expected in new[] { 0, 1, 2, 0 })
            {
                Assert.Same(endpoints[expected], balancer.Endpoint().Data);
            }

            // With no endpoints the balancer returns a warning-level error instead of throwing.
            var empty = new RoundRobin<int, int>(new FixedSubscriber<int, int>()).Endpoint();
            Assert.Null(empty.Data);
            Assert.Equal("no_endpoint", empty.Error.Code);
            Assert.Equal(EventLevel.Warning, empty.Error.Level);

            var failed = new RoundRobin<int, int>(new FailingSubscriber()).Endpoint();
            Assert.Equal("subscriber_error", failed.Error.Code);
            // The subscriber's own EventEntry is kept as the inner error of the subscriber_error.
            Assert.Equal("down", ((EventEntry)failed.Error.InnerError).Code);
        }

        [Fact]
        public void RoundRobinKeepsTurnAcrossCounterWrap()
        {
            var endpoints = new[] { Nop.Endpoint<int, int>(), Nop.Endpoint<int, int>(), Nop.Endpoint<int, int>() };
            var balancer = new RoundRobin<int, int>(new FixedSubscriber<int, int>(endpoints));
            // Sets the private counter by reflection; renaming the field makes GetField return
            // null and fails this test.
            typeof(RoundRobin<int, int>).GetField("_counter", BindingFlags.NonPublic | BindingFlags.Instance)
                                        .SetValue(balancer, int.MaxValue - 1);

            // int.MaxValue - 1 is a multiple of 3, so the next call starts a new turn.
            foreach (var expected in new[] { 0, 1, 2, 0, 1 })
            {
                // Endpoints 0, 1, 2 and then 0, 1 again show that the turn continues unbroken when
                // the counter passes int.MaxValue.
                Assert.Same(endpoints[expected], balancer.Endpoint().Data);
            }
        }
    }
}
