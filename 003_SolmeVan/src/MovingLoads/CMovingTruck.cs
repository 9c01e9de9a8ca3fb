/*
 * Keeps a name, a lane count and an ordered list of MOVINGAXLE entries held in an ArrayList. Every
 * accessor reads or changes that list directly by index, in the order entries were added or
 * inserted. Copy transfers the lane count and axles from another instance. AreAxlesSymmetric
 * compares axles taken from the two ends of the list.
 */
using System;
using System.Collections;

namespace MovingLoads
{
    [Serializable()]
    public class CMovingTruck
    {
        protected ArrayList m_oAxles;
        protected int m_iNLanes;
        public string Name;
        public CMovingTruck()
        {
            m_oAxles = new ArrayList();
            // A new truck starts with one lane and no axles.
            m_iNLanes = 1;
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        public void Copy(CMovingTruck oTruck)
        {
            // Name is not copied, so the target keeps its own name. Copy(this) clears the list
            // before reading from it and ends with no axles.
            this.NumberOfLanes = oTruck.NumberOfLanes;
            this.ClearAxles();
            for (int i = 0; i < oTruck.AxleCount; i++)
            {
                this.AddAxle(oTruck.GetAxle(i));
            }
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        public MOVINGAXLE GetAxle(int iAxleIndex)
        {
            // Casts the stored object back to MOVINGAXLE; an index outside 0 to AxleCount - 1
            // throws ArgumentOutOfRangeException.
            return (MOVINGAXLE)m_oAxles[iAxleIndex];
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        public void SetAxle(MOVINGAXLE sAxle, int iAxleIndex)
        {
            m_oAxles[iAxleIndex] = sAxle;
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        public void InsertAxle(MOVINGAXLE sAxle, int iAxleIndex)
        {
            // Shifts the axle at iAxleIndex and all later ones up one place. An iAxleIndex equal
            // to AxleCount appends.
            m_oAxles.Insert(iAxleIndex, sAxle);
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        public void AddAxle(MOVINGAXLE sAxle)
        {
            m_oAxles.Add(sAxle);
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        public void RemoveAxle(int iAxleToRemove)
        {
            // Later axles move down one index.
            m_oAxles.RemoveAt(iAxleToRemove);
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        public int AxleCount
        {
            get
            {
                return m_oAxles.Count;
            }
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        public void ClearAxles()
        {
            m_oAxles.Clear();
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        public int NumberOfLanes
        {
            get
            {
                return m_iNLanes;
            }
            set
            {
                m_iNLanes = value;
            }
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        public bool AreAxlesSymmetric()
        {
            // AxleCount / 2 is integer division, so for 5 axles the loop runs for i = 0 and 1.
            // With 0 or 1 axle it never runs and the method returns true.
            for (int i = 0; i < System.Math.Floor((double)(AxleCount / 2)); i++)
            {
                // Each step compares axle i's weight with its mirror AxleCount - (i + 1), and axle
                // i + 1's adjusted distance with that same mirror axle. With 4 axles, i = 0 checks
                // weights 0 and 3 and distances 1 and 3; i = 1 checks weights 1 and 2 and
                // distances 2 and 2.
                MOVINGAXLE sAxle_1 = GetAxle(i);
                MOVINGAXLE sAxle_2 = GetAxle(i + 1);
                MOVINGAXLE sAxle_3 = GetAxle(AxleCount - (i + 1));
                if (sAxle_1.rAxleWeight != sAxle_3.rAxleWeight) return false;
                if (sAxle_2.rAxleDistanceAdj != sAxle_3.rAxleDistanceAdj) return false;
            }
            return true;
        }
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------
    }
}
