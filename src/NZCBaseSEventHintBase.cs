/*
 * Carries a typed payload behind an untyped base type, so a hint can travel as the base and be
 * cast back to read Data.
 */
namespace Melbelor.ZAF.Base.Service {
    public abstract class NZCBaseSEventHintBase {
        public NZCBaseSEventHintBase() {
        }
    }

    public class NZCBaseSEventHint<T> : NZCBaseSEventHintBase {
        private T m_data;

        public T Data {
            get {
                return m_data;
            }
        }

        public NZCBaseSEventHint(T data) {
            m_data = data;
        }
    }
}
