using Prism.Events;
using Xunit;

namespace Mconsole.Tests.Stubs
{
    public class PayloadEvent : PubSubEvent<int> { }

    public class EventAggregatorTests
    {
        [Fact]
        public void FilteredSubscriberGetsOnlyMatchingPayloads()
        {
            var aggregator = new EventAggregator();
            int seen = 0;
            aggregator.GetEvent<PayloadEvent>().Subscribe(v => seen += v, ThreadOption.PublisherThread, false, v => v > 1);
            aggregator.GetEvent<PayloadEvent>().Publish(1);
            aggregator.GetEvent<PayloadEvent>().Publish(5);
            Assert.Equal(5, seen);
        }
    }
}
