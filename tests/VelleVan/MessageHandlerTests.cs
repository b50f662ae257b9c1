/*
 * Tests the message handlers against SiCRTCore in both directions. A core push must reach the
 * handler's receivers, reach exactly one registered handler, and reach none after UnregisterAll.
 * An exception thrown by a receiver must go to the error callback. MessagePostTests checks the
 * other way, catching what a handler's Post sends through SiCRTCore.MessagePosted. Both classes
 * are in one collection, so their tests never run at the same time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using VelleVan;
using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVan
{
    // The core stand-in keeps its registrations in static state: these tests run one at a time.
    [CollectionDefinition("VelleVan core")]
    public class VelleVanCoreCollection
    {
    }

    /// <summary>Messages the core sends reach the handlers' MessageArrived.</summary>
    [Collection("VelleVan core")]
    public class MessageHandlerTests
    {
        [Fact]
        public void ElementStyle_WindowMarginRaisesTheElementAndFlagAndKeepsTheElementInItsMessage()
        {
            SiCAPIMessageGUIEnableWindowMarginLevel3 handler = new SiCAPIMessageGUIEnableWindowMarginLevel3();
            SiSWorkflowMessageLevel3MarginData arrived = null;
            handler.MessageArrived += data => arrived = data;

            // The enum Push sends an element together with its enable flag. MessageArrived must
            // carry both, and GetElement must return the element the handler last received.
            SiCRTCore.Push(EWorkflowMessageMapLevel3Margin.eWMML3M_ToolSmooth, true);
            EWorkflowMessageMapLevel3Margin element = handler.GetElement();
            // Unregistering before the asserts means a failing assert leaves no registration in
            // the core's static state for later tests.
            handler.UnregisterAll();

            Assert.Equal(EWorkflowMessageMapLevel3Margin.eWMML3M_ToolSmooth, arrived.eElement);
            Assert.True(arrived.bEnableWindow);
            Assert.Equal(EWorkflowMessageMapLevel3Margin.eWMML3M_ToolSmooth, element);
        }

        /// <summary>
        /// Yields one theory case per concrete handler, given by name. The theory looks the name up
        /// again under "VelleVan.", so a handler in another namespace or nested in a type would not
        /// be found there.
        /// </summary>
        public static IEnumerable<object[]> Handlers()
        {
            Type[] types;
            try
            {
                types = typeof(SiCAPIMessageHandlerBase).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types; // under Mono the types that need WPF don't load
            }
            // Types from ReflectionTypeLoadException holds null wherever a type failed to load, so
            // nulls are dropped before the subclass check. Abstract handlers are left out because
            // Activator can't create them.
            return types
                .Where(type => type != null && !type.IsAbstract && typeof(SiCAPIMessageHandlerBase).IsAssignableFrom(type))
                .Select(type => new object[] { type.Name });
        }

        /// <summary>
        /// The theory builds a Sink for each handler's data type, so Delegate.CreateDelegate can
        /// bind Receive to the handler's exact delegate type. Received items are kept as plain
        /// objects, so the test can read them without knowing T.
        /// </summary>
        private sealed class Sink<T>
        {
            internal readonly List<object> Received = new List<object>();

            public void Receive(T data)
            {
                Received.Add(data);
            }
        }

        [Theory]
        [MemberData(nameof(Handlers))]
        public void EveryHandlerRegistersWithTheCoreAndRaisesWhatItSends(string handlerName)
        {
            Type handlerType = typeof(SiCAPIMessageHandlerBase).Assembly.GetType("VelleVan." + handlerName);
            // The kind a handler's messages are keyed on is the first parameter of its nested
            // MsgProxy's Invoke. When that parameter is a pointer, the type it points to is used
            // as the kind.
            Type kind = handlerType.GetNestedType("MsgProxy").GetMethod("Invoke").GetParameters()[0].ParameterType;
            kind = kind.IsPointer ? kind.GetElementType() : kind;
            // A handler with a MessageArrived event uses that event's delegate type; any other
            // handler uses its nested MsgDelegate. The data type is the first parameter of that
            // delegate.
            Type delegateType = handlerType.GetEvent("MessageArrived")?.EventHandlerType ?? handlerType.GetNestedType("MsgDelegate");
            Type dataType = delegateType.GetMethod("Invoke").GetParameters()[0].ParameterType;
            object sink = Activator.CreateInstance(typeof(Sink<>).MakeGenericType(dataType));
            List<object> received = (List<object>)sink.GetType().GetField("Received", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sink);
            SiCAPIMessageHandlerBase handler = (SiCAPIMessageHandlerBase)Activator.CreateInstance(handlerType);
            Assert.True(handler.Register(Delegate.CreateDelegate(delegateType, sink, "Receive")));

            // For an enum kind, the value at index 1 of Enum.GetValues (sorted by value) is sent,
            // which needs at least two members. Any other kind sends a newly created data object.
            object sent = kind.IsEnum ? Enum.GetValues(kind).GetValue(1) : Activator.CreateInstance(dataType);
            // Push returns the number of handlers the message reached. It must be 1 while this
            // handler is registered and 0 after UnregisterAll.
            int reached = kind.IsEnum ? PushElement(sent) : SiCRTCore.Push(kind, sent);
            handler.UnregisterAll();
            int reachedAfterUnregister = kind.IsEnum ? PushElement(sent) : SiCRTCore.Push(kind, sent);

            Assert.Equal(1, reached);
            Assert.Equal(0, reachedAfterUnregister);
            Assert.Single(received);
            // An enum push delivers a data object that the handler builds itself, so the element
            // is checked through GetElement. Data of any other kind must arrive as the very object
            // sent.
            if (kind.IsEnum)
            {
                Assert.Equal(sent, handlerType.GetMethod("GetElement").Invoke(handler, null));
            }
            else
            {
                Assert.Same(sent, received[0]);
            }
        }

        /// <summary>
        /// Calls the core's non-public generic Push(element, flag) with T set to the element's
        /// runtime enum type, because the element is only held as object here. Single fails the
        /// test unless exactly one static generic Push with two parameters exists.
        /// </summary>
        private static int PushElement(object element)
        {
            MethodInfo push = typeof(SiCRTCore).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(method => method.Name == "Push" && method.IsGenericMethodDefinition && method.GetParameters().Length == 2);
            return (int)push.MakeGenericMethod(element.GetType()).Invoke(null, new object[] { element, true });
        }

        /// <summary>
        /// If the receiver's exception escaped Push, this test would fail. Instead, the exception
        /// must reach the error callback, with this handler passed as the sender.
        /// </summary>
        [Fact]
        public void AnExceptionInAReceiverReachesTheErrorCallbackWithTheHandler()
        {
            SiCAPIMessageGUICountdown handler = new SiCAPIMessageGUICountdown();
            handler.MessageArrived += data => throw new InvalidOperationException("receiver failed");
            object sender = null;
            Exception error = null;
            SiCAPIMessageHandlerBase.SetErrorCallback((s, e) => { sender = s; error = e.GetException(); });

            try
            {
                SiCRTCore.Push(typeof(SiCRTMessageGUICountdown), new SiSMessageGUICountdownData());
            }
            finally
            {
                // The error callback and the registration both live in static state that the rest
                // of the collection shares, so they are cleared in finally even when Push throws.
                SiCAPIMessageHandlerBase.SetErrorCallback(null);
                handler.UnregisterAll();
            }

            Assert.Same(handler, sender);
            Assert.Equal("receiver failed", error.Message);
        }
    }

    /// <summary>Messages the GUI posts reach the core.</summary>
    [Collection("VelleVan core")]
    public class MessagePostTests
    {
        /// <summary>
        /// Listens to MessagePosted only while post runs and converts each message with read inside
        /// the listener. If several messages are posted, the last one wins; if none is posted, the
        /// result is null. The finally removes the listener even when post throws.
        /// </summary>
        private static object PostAndCatch(Action post, Func<object, object> read)
        {
            object posted = null;
            Action<object> onPosted = message => posted = read(message);
            SiCRTCore.MessagePosted += onPosted;
            try
            {
                post();
            }
            finally
            {
                SiCRTCore.MessagePosted -= onPosted;
            }
            return posted;
        }

        [Fact]
        public void AStackCollectActionReachesTheCoreAndStaysInTheMessage()
        {
            SiCAPIMessageWorkflowActionStackCollectLevel2 message = new SiCAPIMessageWorkflowActionStackCollectLevel2();

            // The action is passed as object, so the untyped Post is used. The core's message must
            // return it as an int, and the handler must keep it for GetAction.
            object posted = PostAndCatch(() => message.Post((object)EWorkflowMessageMapLevel2StackCollect.eWMML2SC_StackElementExport),
                m => ((SiCRTMessageWorkflowActionStackCollectLevel2)m)._cb_GetAction());

            Assert.Equal((int)EWorkflowMessageMapLevel2StackCollect.eWMML2SC_StackElementExport, posted);
            Assert.Equal(EWorkflowMessageMapLevel2StackCollect.eWMML2SC_StackElementExport, message.GetAction());
        }

        [Fact]
        public void AWindowElementReachesTheCore()
        {
            object margin = PostAndCatch(() => new SiCAPIMessageGUIEnableWindowMarginLevel3().Post((object)EWorkflowMessageMapLevel3Margin.eWMML3M_Undo),
                m => ((SiCRTMessageGUIEnableWindowMarginLevel3)m).m_eElement);
            object restoration = PostAndCatch(() => new SiCAPIMessageGUIEnableWindowRestorationLevel3().Post((object)EWorkflowMessageMapLevel3Restoration.eWMML3R_Reset),
                m => ((SiCRTMessageGUIEnableWindowRestorationLevel3)m).m_eElement);

            // The core's messages hold the element as a long. Boxed values of different types
            // never compare equal, so the expected enum values are cast to long.
            Assert.Equal((long)EWorkflowMessageMapLevel3Margin.eWMML3M_Undo, margin);
            Assert.Equal((long)EWorkflowMessageMapLevel3Restoration.eWMML3R_Reset, restoration);
        }

        [Theory]
        [InlineData(typeof(SiCAPIMessageGUIReportGenerator), typeof(SiSMessageGUIReportGeneratorData), typeof(SiCRTMessageGUIReportGenerator))]
        [InlineData(typeof(SiCAPIMessageGUIWindowAppearance), typeof(SiSMessageGUIWindowAppearanceData), typeof(SiCRTMessageGUIWindowAppearance))]
        [InlineData(typeof(SiCAPIMessageGUIDockbarMenu), typeof(SiSMessageGUIDockbarMenuData), typeof(SiCRTMessageGUIDockbarMenu))]
        [InlineData(typeof(SiCAPIMessageGUIStackShowDetailsLevel2), typeof(SiSStackOrderInfo), typeof(SiCRTMessageGUIStackShowDetailsLevel2))]
        [InlineData(typeof(SiCAPIMessageGUIShowBrowser), typeof(SiSShowBrowserInfo), typeof(SiCRTMessageGUIShowBrowser))]
        [InlineData(typeof(SiCAPIMessageGUIShowMagazinInputLevel3), typeof(SiSDMUMagazineType), typeof(SiCRTMessageGUIShowMagazinInputLevel3))]
        public void PostedDataReachesTheCoreInAMessageOfTheHandlersKind(Type handlerType, Type dataType, Type kind)
        {
            SiCAPIMessageBase handler = (SiCAPIMessageBase)Activator.CreateInstance(handlerType);
            object sent = Activator.CreateInstance(dataType);

            // A message of the expected kind has its private m_Data unwrapped through
            // INativeManaged.ToManaged. Any other message is returned as it is, so a wrong kind
            // fails the Same check instead of causing a cast error.
            object posted = PostAndCatch(() => handler.Post(sent),
                m => m.GetType() == kind ? ((msclr.interop.INativeManaged)kind.GetField("m_Data", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m)).ToManaged() : m);

            Assert.Same(sent, posted);
        }

        [Fact]
        public void PostRefusesAValueOfAnotherType()
        {
            // A string is not SiSShowBrowserInfo, so the untyped Post must refuse it with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new SiCAPIMessageGUIShowBrowser().Post("not browser info"));
        }
    }
}
