/*
 * Checks the event mediator: handlers that signed on receive each sent event with its hint, in
 * sign-on order. A handler that signed off gets nothing, and sending without a hint passes null.
 */
namespace Melbelor.ZAF.Base.Service.Tests {
    using System.Collections.Generic;
    using Xunit;

    public class EventMediatorTests {
        [Fact]
        public void Send_CallsTheHandlersInSignOnOrderWithTheHint() {
            NZCBaseSEventMediator mediator = new NZCBaseSEventMediator();
            List<string> lstCalls = new List<string>();
            // The hint arrives as the base hint type, so the handler casts it back to the string
            // hint to read its Data.
            mediator.SignOn((e, hint) => lstCalls.Add("first " + e + " " + ((NZCBaseSEventHint<string>)hint).Data));
            mediator.SignOn((e, hint) => lstCalls.Add("second " + e));

            mediator.Send(ApplicationEvent.ModuleActionTrialAdded, new NZCBaseSEventHint<string>("Trial 1"));

            Assert.Equal(new[] { "first ModuleActionTrialAdded Trial 1", "second ModuleActionTrialAdded" }, lstCalls);
        }

        [Fact]
        public void SignOffStopsAHandlerAndSendWithoutAHintGivesNull() {
            NZCBaseSEventMediator mediator = new NZCBaseSEventMediator();
            // Sending while no handler is signed on must not throw.
            mediator.Send(ApplicationEvent.ModuleActionTrialAdded);
            List<NZCBaseSEventHintBase> lstHints = new List<NZCBaseSEventHintBase>();
            int iSignedOffCalls = 0;
            NZCBaseSEventMediator.EventHandler<ApplicationEvent> signedOff = (e, hint) => iSignedOffCalls++;
            mediator.SignOn(signedOff);
            mediator.SignOn((e, hint) => lstHints.Add(hint));
            // Signing off uses the same delegate instance that was signed on.
            mediator.SignOff(signedOff);

            mediator.Send(ApplicationEvent.ModuleActionTrialAdded);

            Assert.Equal(0, iSignedOffCalls);
            Assert.Equal(new NZCBaseSEventHintBase[] { null }, lstHints);
        }
    }
}
