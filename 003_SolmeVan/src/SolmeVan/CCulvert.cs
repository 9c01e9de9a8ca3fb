/*
 * Holds one culvert's list of critical sections, its bar schedule and four requirement flags, all
 * of which callers fill in after construction. The constructor sets every flag to false and starts
 * with an empty section list and bar schedule.
 */
using System;
using SolmeVan.Critical_Sections;
using System.Collections;

namespace SolmeVan
{
	public class CCulvert
	{
		private bool m_bLRFD4_6_2_10_4_EdgeBeamReqd;  
		private bool m_bLRFD12_14_5_4ShearTransReqd;  
		private bool m_bLRFD3_6_1_3_3LandLoadReqd;
        /// <summary>
        /// Public field read and written by DeflectionCheckReqd, so setting either one changes the
        /// other.
        /// </summary>
        public bool m_bDeflectionCheckReqd;

		/// <summary>
		/// Entries are added as CriticalSection objects; the list is public, so anything may be put
		/// into it directly.
		/// </summary>
		public ArrayList m_oCriticalSection = new ArrayList();
        private CBarSchedule m_oBarSchedule = new CBarSchedule();

		public CCulvert()
		{
			m_bLRFD4_6_2_10_4_EdgeBeamReqd   = false;
			m_bLRFD12_14_5_4ShearTransReqd   = false;
			m_bLRFD3_6_1_3_3LandLoadReqd      = false;
            m_bDeflectionCheckReqd = false;
		}

		public Int32 QuantityCriticalSection 
		{
			get 
			{
				return m_oCriticalSection.Count;
			}
		}

        /// <summary>
        /// clears the critical sections
        /// </summary>
        public void ClearCriticalSection() 
		{
			m_oCriticalSection.Clear();
		}

        public void AddCriticalSection(CriticalSection oCriticalSection) 
		{
			m_oCriticalSection.Add(oCriticalSection);
		}

        /// <summary>
        /// The setter swaps the reference, so a schedule that was replaced is not changed by later
        /// edits made through this property.
        /// </summary>
        public CBarSchedule BarSchedule
        {
            set
            {
                m_oBarSchedule = value;
            }
            get
            {
                return m_oBarSchedule;
            }
        }

        public bool LRFD4_6_2_10_4_EdgeBeamReqd
        {
            set
            {
                m_bLRFD4_6_2_10_4_EdgeBeamReqd = value;
            }
            get
            {
                return m_bLRFD4_6_2_10_4_EdgeBeamReqd;
            }
        }

        public bool LRFD12_14_5_4ShearTransReqd
        {
            set
            {
                m_bLRFD12_14_5_4ShearTransReqd = value;
            }
            get
            {
                return m_bLRFD12_14_5_4ShearTransReqd;
            }
        }

        public bool LRFD3_6_1_3_3LandLoadReqd
        {
            set
            {
                m_bLRFD3_6_1_3_3LandLoadReqd = value;
            }
            get
            {
                return m_bLRFD3_6_1_3_3LandLoadReqd;
            }
        }

        public bool DeflectionCheckReqd
        {
            set
            {
                m_bDeflectionCheckReqd = value;
            }
            get
            {
                return m_bDeflectionCheckReqd;
            }
        }

	}
}
