/*
 * Sends an application event and an optional hint to every handler signed on, through one combined
 * multicast delegate that SignOn and SignOff add to and remove from.
 */
namespace Melbelor.ZAF.Base.Service {
	public class NZCBaseSEventMediator {
		public delegate void EventHandler<Event>(Event e, NZCBaseSEventHintBase hint);

		private EventHandler<ApplicationEvent> m_subscribers;

		public NZCBaseSEventMediator() {
		}

		public void SignOn(EventHandler<ApplicationEvent> method) {
			m_subscribers += method;
		}

		public void SignOff(EventHandler<ApplicationEvent> method) {
			m_subscribers -= method;
		}

		public void Send(ApplicationEvent e) {
			Send(e, null);
		}

		public void Send(ApplicationEvent e, NZCBaseSEventHintBase hint) {
			// With no handlers left the delegate is null, so sending does nothing.
			if (m_subscribers != null) {
				m_subscribers(e, hint);
			}
		}
	}
}
