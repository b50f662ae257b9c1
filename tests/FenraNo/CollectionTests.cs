/*
 * Tests the collection helpers through their public behaviour. The observable collection must
 * merge a batch into one Reset event. The list and enum dictionaries must keep their order and
 * error rules. The read-only wrapper must flatten a collection of lists and follow its changes.
 * The sub collection must mirror its items into another list, and the weak reference list must
 * drop items the garbage collector has freed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using FenraNo.Collection;
using FenraNo.Collections;
using Xunit;

namespace Tests.FenraNo
{
    public class CollectionTests
    {
        private enum Channel { Red, Green, Blue }

        [Fact]
        public void ObservableCollectionTurnsAPausedBatchIntoOneReset()
        {
            var collection = new SiCObservableCollection<int>();
            var actions = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (s, e) => actions.Add(e.Action);

            // The whole range raises one Reset, not one Add per item.
            collection.AddRange(new[] { 1, 2, 3 });
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));

            // A pause the caller started is not ended by AddRange: its own end sends the one Reset.
            actions.Clear();
            collection.SuppressCollectionChangedEvent = true;
            collection.AddRange(new[] { 4, 5 });
            collection.Remove(1);
            Assert.Empty(actions);
            collection.SuppressCollectionChangedEvent = false;
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));
            // Removing 1 and adding 4 and 5 while paused still changes the contents; only the
            // events were held back.
            Assert.Equal(new[] { 2, 3, 4, 5 }, collection);

            collection.Add(6);
            Assert.Equal(NotifyCollectionChangedAction.Add, actions.Last());
            Assert.Throws<ArgumentNullException>(() => collection.AddRange(null));
        }

        [Fact]
        public void ListDictionaryKeepsOrderAndItsFlags()
        {
            var dictionary = new SiCListDictionary<string, int> { { "b", 2 }, { "a", 1 } };
            // Assigning to an existing key keeps its place, so "b" stays first with 20. A new key
            // set through the indexer is appended at the end.
            dictionary["b"] = 20;
            dictionary["c"] = 3;
            Assert.Equal(new[] { "b", "a", "c" }, dictionary.Keys);
            Assert.Equal(new[] { 20, 1, 3 }, dictionary.Values);
            Assert.Throws<ArgumentException>(() => dictionary.Add("a", 5));
            // The generic indexer throws on a missing key, but the non-generic IDictionary indexer
            // gives null for it.
            Assert.Throws<KeyNotFoundException>(() => dictionary["x"]);
            Assert.Null(((IDictionary)dictionary)["x"]);
            Assert.True(dictionary.Remove("a"));
            Assert.False(dictionary.ContainsKey("a"));

            // An enum dictionary holds every member of the enum and can change values but not add or remove.
            var byChannel = new SiCEnumDictionary<Channel, string>();
            // Keys come in the enum's declaration order, and every value starts as the default,
            // which is null for string.
            Assert.Equal(new[] { Channel.Red, Channel.Green, Channel.Blue }, byChannel.Keys);
            byChannel[Channel.Green] = "g";
            Assert.Equal("g", byChannel[Channel.Green]);
            Assert.Null(byChannel[Channel.Blue]);
            Assert.Throws<NotSupportedException>(() => byChannel.Remove(Channel.Red));
        }

        [Fact]
        public void ListsWrapperFollowsMovedListsAndForgetsRemovedOnes()
        {
            var a = new ObservableCollection<int> { 1, 2 };
            var b = new ObservableCollection<int> { 3 };
            var outer = new ObservableCollection<IList<int>> { a, b, new ObservableCollection<int> { 4 } };
            var wrapper = new SiCObservableListsReadOnlyWrapper<int>(outer);
            var raised = new List<NotifyCollectionChangedEventArgs>();
            wrapper.CollectionChanged += (s, e) => raised.Add(e);

            // Before the move the flattened view is 1, 2, 3, 4. The moved list [4] started at flat
            // index 3, and the event reports that as its old index.
            outer.Move(2, 0);
            Assert.Equal(new[] { 4, 1, 2, 3 }, wrapper);
            Assert.Equal(3, raised.Single().OldStartingIndex);

            outer.Remove(b);
            raised.Clear();
            b.Add(5);
            // Once b has left the outer collection, the wrapper no longer reacts to changes in it.
            Assert.Empty(raised);
        }

        [Fact]
        public void SubCollectionMirrorsItsItemsIntoTheWrappedList()
        {
            var wrapped = new List<string> { "outside" };
            var sub = new SiCSubCollection<string>(wrapped) { "a", "b" };
            // The initializer's items are appended after what the wrapped list already held.
            Assert.Equal(new[] { "outside", "a", "b" }, wrapped);

            sub.Remove("a");
            Assert.Equal(new[] { "outside", "b" }, wrapped);

            // Inside BeginInit/EndInit the wrapped list is brought up to date once, at the end.
            sub.BeginInit();
            sub.Add("c");
            sub.Clear();
            sub.Add("d");
            Assert.Equal(new[] { "outside", "b" }, wrapped);
            sub.EndInit();
            // Clear removed only the sub collection's own items, so "outside" survives and "d" is
            // the one item added back.
            Assert.Equal(new[] { "outside", "d" }, wrapped);
            // EndInit without a matching BeginInit throws.
            Assert.Throws<InvalidOperationException>(() => sub.EndInit());

            // Changing the wrapped list moves the items over.
            var other = new List<string>();
            sub.WrappedCollection = other;
            // The old list keeps only what it held before; the sub collection's items move to the
            // new list.
            Assert.Equal(new[] { "outside" }, wrapped);
            Assert.Equal(new[] { "d" }, other);
        }

        [Fact]
        public void WeakReferenceListForgetsCollectedItems()
        {
            var list = new SiCWeakReferenceList<object>();
            var kept = new object();
            Assert.True(list.Add(kept));
            // Adding the same instance a second time is refused with false.
            Assert.False(list.Add(kept));

            // Items made on another thread are referenced by nothing once it ends.
            var thread = new Thread(() => { list.Add(new object()); list.Add(new object()); });
            thread.Start();
            thread.Join();
            // Collecting, waiting for finalizers and collecting again makes sure the two
            // unreferenced objects are reclaimed before the list is read.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            // Counting and enumerating skip the two freed items, which leaves only kept.
            Assert.Single(list);
            Assert.Equal(new[] { kept }, list.LivingItems);
            Assert.True(list.Remove(kept));
            Assert.DoesNotContain(kept, list);
            Assert.Throws<ArgumentNullException>(() => list.Add(null));
        }
    }
}
