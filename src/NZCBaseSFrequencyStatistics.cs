/*
 * Counts how often each string value occurs, together with the total number of values added;
 * Initialize resets both and is also run by the constructor, so an object can be reused.
 */
namespace Melbelor.ZAF.Base.Service {
    using System.Collections.Generic;

    public class NZCBaseSFrequencyStatistics {
        private uint m_uiN;
        private Dictionary<string, int> m_mapValueToNumberOfOccurrences = new Dictionary<string, int>();

        public NZCBaseSFrequencyStatistics() {
            Initialize();
        }

        public uint NumberOfValues {
            get {
                return m_uiN;
            }
        }

        public void Initialize() {
            m_uiN = 0;
            m_mapValueToNumberOfOccurrences.Clear();
        }

        /// <summary>
        /// The total counts duplicates too: after Add("a") twice and Add("b") once, NumberOfValues
        /// is 3 and "a" counts 2. A null value throws from the dictionary.
        /// </summary>
        public void Add(string strValue) {
            ++m_uiN;
            if (m_mapValueToNumberOfOccurrences.ContainsKey(strValue)) {
                m_mapValueToNumberOfOccurrences[strValue]++;
            }
            else {
                m_mapValueToNumberOfOccurrences[strValue] = 1;
            }
        }

        /// <summary>
        /// A value never added reports zero instead of throwing.
        /// </summary>
        public int GetNumberOfOccurrencesOf(string strValue) {
            if (m_mapValueToNumberOfOccurrences.ContainsKey(strValue)) {
                return m_mapValueToNumberOfOccurrences[strValue];
            }
            return 0;
        }
    }
}
