/*
 * Keeps an indexed list of CMovingTruck objects on top of CollectionBase, with add, look-up,
 * replace and remove by position or by reference. Look-ups by reference use the list's equality
 * test, which for CMovingTruck, having no Equals override, is reference identity.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MovingLoads
{
    [Serializable()]
    public class CMovingTrucks : CollectionBase
    {
        public CMovingTrucks()
        {

        }
        public CMovingTruck Add(CMovingTruck oTruck)
        {
            InnerList.Add(oTruck);
            return oTruck;
        }
        /// <summary>
        /// Creates a truck with default settings (one lane, no axles), stores it, and returns it
        /// for the caller to fill in.
        /// </summary>
        public CMovingTruck Add()
        {
            CMovingTruck oTruck = new CMovingTruck();
            InnerList.Add(oTruck);
            return oTruck;
        }
        public CMovingTruck Item(int iIndex)
        {
            return (CMovingTruck)InnerList[iIndex];
        }
        public CMovingTruck Item(CMovingTruck oTruck)
        {
            // If oTruck is absent, IndexOf returns -1 and the indexer throws
            // ArgumentOutOfRangeException; otherwise the same reference is returned.
            int iIndex = InnerList.IndexOf(oTruck);
            return (CMovingTruck)InnerList[iIndex];
        }
        public Boolean Contains(CMovingTruck oTruck)
        {
            return InnerList.Contains(oTruck);
        }
        public int Count
        {
            get
            {
                return InnerList.Count;
            }
        }
        public void Clear()
        {
            InnerList.Clear();
        }
        public void Remove(int iIndex)
        {
            InnerList.RemoveAt(iIndex);
        }
        public void Remove(CMovingTruck oTruck)
        {
            // Removes the first matching entry; nothing happens if oTruck is not present.
            InnerList.Remove(oTruck);
        }
        public void Update(CMovingTruck oTruck, int iIndex)
        {
            // Replaces an existing position only; an index equal to Count throws.
            InnerList[iIndex] = oTruck;
        }
    }
}
