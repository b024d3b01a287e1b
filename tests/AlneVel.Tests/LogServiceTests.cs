using System.Linq;
using System.Threading;
using AlneVel.Core.Log;
using Xunit;

namespace AlneVel.Tests
{
    public class LogServiceTests
    {
        [Fact]
        public void CreateFileName_ConcurrentCallersEachGetTheNameTheyAskedFor()
        {
            // Callers started together, each asking many times for a name from its own seed.
            bool[] ownNames = new bool[4];
            Barrier start = new Barrier(ownNames.Length);
            Thread[] callers = Enumerable.Range(0, ownNames.Length).Select(caller => new Thread(() =>
            {
                start.SignalAndWait();
                ownNames[caller] = Enumerable.Range(0, 20000).All(i => LogService.CreateFileName("caller" + caller).StartsWith("caller" + caller + "__"));
            })).ToArray();
            foreach (Thread thread in callers) thread.Start();
            foreach (Thread thread in callers) thread.Join();

            Assert.All(ownNames, Assert.True);
        }
    }
}
