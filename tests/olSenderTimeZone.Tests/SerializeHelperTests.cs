using System.Collections.Generic;
using System.Runtime.Serialization;
using AddinExpress.AddIns.Publish;
using Xunit;

namespace olSenderTimeZone.Tests
{
    public class SerializeHelperTests
    {
        public class Node : IDeserializationCallback
        {
            public int Calls;
            public List<Node> Children { get; set; } = new List<Node>();
            public void OnDeserialization(object sender) { Calls++; }
        }

        [Fact]
        public void DeserializationCallbacksReachNestedItems()
        {
            var child = new Node();
            var root = new Node { Children = { child } };
            ReadWriteSerializeHelper.CheckForDeserializationCallbacks(root);
            Assert.Equal(1, root.Calls);
            Assert.Equal(1, child.Calls);
        }
    }
}
