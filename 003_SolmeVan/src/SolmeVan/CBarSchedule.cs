/*
 * Keeps a bar schedule as an ordered ArrayList of CBarMark references that can be looked up by
 * location type, by mark string or by position. The AddUniqueBarMark overloads use those lookups
 * to keep one entry per key, letting a new mark win only when its AsRequired is strictly larger,
 * unless the stored entry's truck is not included in the analysis. Copy_NoAsReq rebuilds the list
 * from another schedule, carrying AsRequired, Truck and FillDepth over from the entries held
 * before the rebuild. Because CBarMark is a class, the list holds the same mark objects as any
 * schedule they came from, so a change made through one schedule shows in the other.
 */
using System;
using System.Collections;
using Evvivex;

namespace SolmeVan
{
	[Serializable]
	public class CBarSchedule
	{
		/// <summary>
		/// Untyped list whose entries every accessor casts to CBarMark, so anything else added
		/// directly through this public field makes those casts throw InvalidCastException.
		/// </summary>
		public ArrayList m_oBarMark = new ArrayList();

		public CBarSchedule()
		{
		}

        /// <summary>
        /// Number of entries in the list, with duplicates counted; zero after Clear.
        /// </summary>
        public Int32 Quantity
        {
            get
            {
                return m_oBarMark.Count;
            }
        }

        /// <summary>
        /// clears the bar schedule
        /// </summary>
		public void Clear() 
		{
			m_oBarMark.Clear();
		}

        /// <summary>
        /// copies old bar schedule
        /// </summary>
        /// <param name="oldBarSchedule"></param>
        public void Copy(CBarSchedule oldBarSchedule) 
		{
			// Empties this list before re-adding the source's entries; the same CBarMark objects
			// are shared by both schedules afterwards, not duplicated.
			Clear();

			foreach (CBarMark oBarMark in oldBarSchedule.m_oBarMark)
				AddBarMark(oBarMark);
		}

        /// <summary>
        /// created a copy of the bar schedule, setting the required properities - only for detailed designs
        /// </summary>
        /// <param name="barSchedule"></param>
        public void Copy_NoAsReq(CBarSchedule barSchedule)
        {
            // Holds the result of DeepCopy made before Clear, so the lookups below can still read
            // the entries this schedule held before it was emptied.
            CBarSchedule oldBarSchedule = this.DeepCopy();

            Clear();
            // Shared out-parameter for every lookup below; after a failed lookup it is replaced
            // with the incoming mark, so the copied values then come from that mark and stay
            // unchanged.
            CBarMark oBarMark = null;

            // Each incoming mark is added as the same object held by barSchedule, so setting
            // AsRequired, Truck and FillDepth on it also changes the argument's entries.
            foreach (CBarMark newMark in barSchedule.m_oBarMark)
            {
                //culvert reinforcing bars
                if (newMark.Mark.Contains("A"))
                {
                    // A1, AE1, A2 and AE2 use exact comparison, the higher series use Contains; an
                    // A-containing mark matching none of these branches is not added. For example,
                    // "A105" contains "A100" and takes its values from the stored entry found for
                    // "A100".
                    if (newMark.Mark == "A1")
                    {
                        // GetBarMark(string) also matches marks one character apart, so looking up
                        // "A1" returns a stored "AE1" when that entry comes first, because "AE1"
                        // with its second character removed is "A1".
                        if (!oldBarSchedule.GetBarMark("A1", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark == "AE1")
                    {
                        if (!oldBarSchedule.GetBarMark("AE1", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark == "A2")
                    {
                        if (!oldBarSchedule.GetBarMark("A2", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark == "AE2")
                    {
                        if (!oldBarSchedule.GetBarMark("AE2", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("A100"))
                    {
                        if (!oldBarSchedule.GetBarMark("A100", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("AE100"))
                    {
                        if (!oldBarSchedule.GetBarMark("AE100", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("A200"))
                    {
                        if (!oldBarSchedule.GetBarMark("A200", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("AE200"))
                    {
                        if (!oldBarSchedule.GetBarMark("AE200", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("A300"))
                    {
                        if (!oldBarSchedule.GetBarMark("A300", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("AE300"))
                    {
                        if (!oldBarSchedule.GetBarMark("AE300", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("A400"))
                    {
                        if (!oldBarSchedule.GetBarMark("A400", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("AE400"))
                    {
                        if (!oldBarSchedule.GetBarMark("AE400", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                }
                else if (newMark.Mark.Contains("B"))
                {
                    // Contains is tested in order, so "B12" enters this branch because it contains
                    // "B1" and copies from the stored "B1" entry; "BE1" does not contain "B1", so
                    // it falls through to its own branch.
                    if (newMark.Mark.Contains("B1"))
                    {
                        if (!oldBarSchedule.GetBarMark("B1", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("BE1"))
                    {
                        if (!oldBarSchedule.GetBarMark("BE1", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("B2"))
                    {
                        if (!oldBarSchedule.GetBarMark("B2", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("BE2"))
                    {
                        if (!oldBarSchedule.GetBarMark("BE2", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("B3"))
                    {
                        if (!oldBarSchedule.GetBarMark("B3", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("BE3"))
                    {
                        if (!oldBarSchedule.GetBarMark("BE3", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                }
                else if (newMark.Mark.Contains("G") || newMark.Mark.Contains("S"))
                {
                    // Marks containing G or S but none of G1, GE1, S1 or SE1 are not added, and
                    // marks with none of A, B, G or S fall to the empty branch below and are not
                    // added either.
                    if (newMark.Mark.Contains("G1"))
                    {
                        if (!oldBarSchedule.GetBarMark("G1", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("GE1"))
                    {
                        if (!oldBarSchedule.GetBarMark("GE1", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("S1"))
                    {
                        if (!oldBarSchedule.GetBarMark("S1", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                    else if (newMark.Mark.Contains("SE1"))
                    {
                        if (!oldBarSchedule.GetBarMark("SE1", ref oBarMark)) oBarMark = newMark;
                        newMark.AsRequired = oBarMark.AsRequired;
                        newMark.Truck = oBarMark.Truck;
                        newMark.FillDepth = oBarMark.FillDepth;
                        AddBarMark(newMark);
                    }
                }
                else //is a wingwall bar mark - wings are fine as is
                {

                }

            }

            // Marks containing "C" contain none of A, B, G or S, so the loop above never adds
            // them; they come back here from the earlier list instead, keeping their own geometry,
            // Truck and FillDepth.
            foreach (CBarMark barMark in oldBarSchedule.m_oBarMark)
            {
                if (barMark.Mark.Contains("C"))
                {
                    // The lookup goes the other way here: the earlier mark's name is searched in
                    // the incoming schedule, and when nothing matches the mark keeps its own
                    // AsRequired.
                    if (!barSchedule.GetBarMark(barMark.Mark, ref oBarMark)) oBarMark = barMark;
                    // Only AsRequired is taken from the incoming schedule for these marks.
                    barMark.AsRequired = oBarMark.AsRequired;
                    AddBarMark(barMark);
                }
            }

        }

        /// <summary>
        /// adds a unique bar mark
        /// </summary>
        /// <param name="oBarMark"></param>
		public void AddBarMark(CBarMark oBarMark) 
		{
			// Appends without checking for an existing mark or location, so duplicates are
			// possible; the AddUniqueBarMark overloads do that checking before calling here.
			m_oBarMark.Add(oBarMark);
		}

        /// <summary>
        /// gets the bar mark for the corresponding bar location type
        /// </summary>
        /// <param name="eLocationType"></param>
        /// <returns></returns>
        public CBarMark GetBarMark(BarLocationTypes eLocationType)
        {
            // Linear scan that returns the first entry whose LocationType matches, so with
            // duplicate locations later entries are never returned.
            for (int i = 0; i < m_oBarMark.Count; i++)
            {
                CBarMark oBarMark = (CBarMark)m_oBarMark[i];
                if (oBarMark.LocationType == eLocationType)
                    return oBarMark;
            }
            // Null when no entry has the requested location type, including when the list is
            // empty.
            return null;
        }

        /// <summary>
        /// gets the bar mark for the corresponding bar location type
        /// </summary>
        /// <param name="eLocationType"></param>
        /// <param name="oBarMark"></param>
        /// <returns></returns>
        public bool GetBarMark( BarLocationTypes eLocationType, ref CBarMark oBarMark)
		{
			// The out-parameter is overwritten on every pass, so after a false result it refers to
			// the last entry scanned, or is left unchanged when the list is empty; callers must
			// test the return value.
			for (int i = 0; i < m_oBarMark.Count; i++)
			{
				oBarMark = (CBarMark)m_oBarMark[i];
                if (oBarMark.LocationType == eLocationType)
					return true;
			}

			return false;
		}

        /// <summary>
        /// gets the bar mark that corresponds to the sMark string
        /// </summary>
        /// <param name="sMark"></param>
        /// <param name="oBarMark"></param>
        /// <returns></returns>
        public bool GetBarMark(string sMark, ref CBarMark oBarMark)
        {
            for (int i = 0; i < m_oBarMark.Count; i++)
            {
                oBarMark = (CBarMark)m_oBarMark[i];
                // Three matches are accepted: an exact mark; the stored mark with "AE" in place of
                // its first character, so stored "A2" matches "AE2"; or the stored mark with its
                // second character removed, so stored "AE2" matches "A2". A stored mark shorter
                // than two characters makes Substring or Remove throw unless it already equals
                // sMark.
                if (oBarMark.Mark == sMark || "AE" + oBarMark.Mark.Substring(1) == sMark || oBarMark.Mark.Remove(1,1) == sMark)
                    return true;
            }

            // As in the location-type overload, a false result leaves oBarMark referring to the
            // last entry checked.
            return false;
        }

        /// <summary>
        /// gets the barmark at the index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
		public CBarMark GetBarMark(Int32 index) 
		{
			// No bounds check here; an index outside 0 to Quantity-1 makes the ArrayList indexer
			// throw ArgumentOutOfRangeException.
			return (CBarMark)m_oBarMark[index];
		}

        /// <summary>
        /// Updates the barmark
        /// </summary>
        /// <param name="oBarMark"></param>
		public void UpdateBarMark(CBarMark oBarMark) 
		{
			CBarMark oTempBarMark = new CBarMark();
			bool bFoundIt = false;

			// The loop does not stop at the first match, so every entry sharing the location type
			// is replaced by the same object.
			for (int i = 0; i < m_oBarMark.Count; i++)
			{
				oTempBarMark = (CBarMark)m_oBarMark[i];
				if (oTempBarMark.LocationType == oBarMark.LocationType)
				{
					m_oBarMark[i] = oBarMark;
					bFoundIt = true;
				}
			}

			// With no entry at that location the mark is appended, making this an
			// insert-or-replace by location type.
			if (!bFoundIt)
				m_oBarMark.Add(oBarMark);
		}

        /// <summary>
        /// adds a new unique barmark - based on location type - only adds the larger of the two if there are duplicates
        /// </summary>
        /// <param name="newBarMark"></param>
        /// <param name="eLocationType"></param>
        /// <param name="Trucks"></param>
        public void AddUniqueBarMark(CBarMark newBarMark, BarLocationTypes eLocationType, TruckLibrary Trucks)
        {
            CBarMark barMark = null;

            // Uniqueness here is by location type, not by mark string.
            if (GetBarMark(eLocationType, ref barMark))
            {
                // IndexOf uses CBarMark's default Equals, which compares references, so it finds
                // the exact entry the lookup returned.
                Int32 index = m_oBarMark.IndexOf(barMark);

                // When the stored entry's truck is part of the analysis, the stored entry is kept
                // unless the new one needs more.
                if (Trucks.IsTruckIncludedInAnalysis(barMark.Truck))
                {
                    // Strictly greater wins; with stored AsRequired 0.40, a new 0.35 or 0.40 is
                    // ignored and a new 0.45 replaces it. If the stored truck is not in the
                    // analysis, the new mark replaces it whatever its value.
                    if (barMark.AsRequired < newBarMark.AsRequired)
                    {
                        m_oBarMark[index] = newBarMark;
                    }
                    else
                        return;
                }
                else
                    m_oBarMark[index] = newBarMark;
            }
            else
                AddBarMark(newBarMark);
        }

        /// <summary>
        /// adds a new unique barmark - based on the mark - only adds the larger of the two if there are duplicates
        /// </summary>
        /// <param name="newBarMark"></param>
        /// <param name="Trucks"></param>
        public void AddUniqueBarMark(CBarMark newBarMark, TruckLibrary Trucks)
        {
            CBarMark barMark = null;

            // Same replacement rule as the location-type overload, but found through the loose
            // mark matching, so a new "AE1" can replace a stored "A1".
            if (GetBarMark(newBarMark.Mark, ref barMark))
            {
                Int32 index = m_oBarMark.IndexOf(barMark);

                if (Trucks.IsTruckIncludedInAnalysis(barMark.Truck))
                {
                    if (barMark.AsRequired < newBarMark.AsRequired)
                        m_oBarMark[index] = newBarMark;
                    else
                        return;
                }
                else
                    m_oBarMark[index] = newBarMark;
            }
            else
                AddBarMark(newBarMark);
        }

        /// <summary>
        /// adds a new unique barmark - based on the mark - does not care about Trucks, only overwrites on Asreq
        /// </summary>
        /// <param name="newBarMark"></param>
        public void AddUniqueBarMark(CBarMark newBarMark)
        {
            CBarMark barMark = null;

            // The loose mark matching applies here too; Trucks play no part, so only AsRequired
            // decides.
            if (GetBarMark(newBarMark.Mark, ref barMark))
            {
                Int32 index = m_oBarMark.IndexOf(barMark);

                    // Ties keep the stored entry, so the first mark added at equal AsRequired
                    // stays.
                    if (barMark.AsRequired < newBarMark.AsRequired)
                        m_oBarMark[index] = newBarMark;
                    else
                        return;
            }
            else
                AddBarMark(newBarMark);
        }

        /// <summary>
        /// updates the bar mark at the index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="oBarMark"></param>
		public void UpdateBarMark(Int32 index, CBarMark oBarMark) 
		{
			// An index at or past Count is ignored; a negative index still reaches the ArrayList
			// indexer, which throws ArgumentOutOfRangeException.
			if (index < m_oBarMark.Count)
				m_oBarMark[index] = oBarMark;
		}

        /// <summary>
        /// removes the barmark
        /// </summary>
        /// <param name="oBarMark"></param>
		public void RemoveBarMark(CBarMark oBarMark) 
		{
			CBarMark oTempBarMark = new CBarMark();

			for (int i = 0; i < m_oBarMark.Count; i++)
			{
				oTempBarMark = (CBarMark)m_oBarMark[i];
				// Compares the exact Mark string, not the location type and not the loose matching
				// used by GetBarMark(string).
				if (oTempBarMark.Mark == oBarMark.Mark)
				{
					m_oBarMark.RemoveAt(i);
				}
			}	
		}

        /// <summary>
        /// removes barmark at the coresponding index
        /// </summary>
        /// <param name="index"></param>
		public void RemoveBarMark(Int32 index) 
		{
			// Same guard as UpdateBarMark(Int32, CBarMark): indexes at or past Count do nothing,
			// and negative ones make RemoveAt throw.
			if (index < m_oBarMark.Count)
				m_oBarMark.RemoveAt(index);
		}
    }
}
