/*
 * Keeps a collection of CTruck objects keyed by truck name and provides the operations on it:
 * adding a truck from an object or a truck file, deleting, looking up, renaming, changing single
 * settings and reading rating factors. WriteAnalysisTrucksData and ReadAnalysisTrucksData save and
 * restore the whole collection as one binary block, so the field order in both methods must stay
 * identical. AddZeroTruck makes sure at least one truck is included, either by re-enabling a truck
 * named "Zero" or by creating a zero-weight one. The per-truck modify and get methods find the
 * truck through RetrieveAnalysisTruck, so they expect the name to be present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;


namespace Evvivex
{
    /// <summary>
    /// Marked serializable, so the dictionary and the two path strings are part of any serialized
    /// form of this class.
    /// </summary>
    [Serializable()]
    public class TruckLibrary
    {
        /// <summary>
        /// Keyed by truck name; every add path here uses CTruck.Name as the key, and
        /// ModifyAnalysisTruck_Name moves the entry so that key and Name stay equal.
        /// </summary>
        public Dictionary<string, CTruck> AnalysisTrucks = new Dictionary<string, CTruck>();

        /// <summary>
        /// Within this class, FilePath and FileName are only assigned by CopyAnalysisTrucks, which
        /// takes them from the source library.
        /// </summary>
        public string FilePath;
        public string FileName;

        //-------------------------------------------------------------------
        public Dictionary<string, CTruck> CopyAnalysisTrucks(TruckLibrary Trucks)
        {
			// Changes this instance's path fields as a side effect, while the returned dictionary
			// is not assigned to AnalysisTrucks; the caller decides where the copies go.
			FilePath = Trucks.FilePath;
			FileName = Trucks.FileName;

			// The source library's dictionary is only read, so changes to the returned trucks do
			// not touch the CTruck objects held by Trucks.
			Dictionary<string, CTruck> retValue = new Dictionary<string, CTruck>();

            foreach (KeyValuePair<string, CTruck> truckItem in Trucks.AnalysisTrucks)
            {
                string Key = truckItem.Key;
                // Each value is copied into a fresh CTruck through CTruck.Copy, and the result is
                // stored under the same key as the source entry.
                CTruck t = new CTruck();
                t.Copy(truckItem.Value);    // deep copy
                retValue.Add(Key, t);       // add deep copy to new "library"
            }

            return retValue;
        }

        //-------------------------------------------------------------------
        public void WriteAnalysisTrucksData(BinaryWriter bw)
        {
            // Layout: an Int32 truck count, then for each truck its key string, the scalar fields
            // in the fixed order below, an Int32 axle count and three doubles per axle.
            // ReadAnalysisTrucksData reads the same sequence back, so any change here needs the
            // same change there.
            try
            {
                // Write out the count of how many trucks are in the dictionary
                bw.Write(AnalysisTrucks.Count);

                foreach (KeyValuePair<string, CTruck> truckItem in AnalysisTrucks)
                {
                    // The dictionary key is written in place of a separate Name field, and the
                    // reader assigns it to Name.
                    bw.Write(truckItem.Key);
                    
                    // Each truck has its stuff
                    bw.Write(truckItem.Value.IncludeInAnalysis);
					
					// Written as a string here and read back with ReadString, so TruckType must
					// stay a string for the format to line up.
					bw.Write(truckItem.Value.TruckType);

					bw.Write(truckItem.Value.Legal_LoadFactor);
					bw.Write(truckItem.Value.Permit_LoadFactor);
					bw.Write(truckItem.Value.InvLoadFactor);
					bw.Write(truckItem.Value.OpLoadFactor);

					bw.Write(truckItem.Value.OverrideMPF);
					bw.Write(truckItem.Value.MPF);
					bw.Write(truckItem.Value.DLA_override);
					bw.Write(truckItem.Value.DLA_specify);
					bw.Write(truckItem.Value.Inv_Rating);
					bw.Write(truckItem.Value.Op_Rating);
					// StrengthI and StrengthII are nullable; a null value is stored as false, so
					// null cannot survive a save and load cycle.
					bw.Write(truckItem.Value.StrengthI ?? false);
					bw.Write(truckItem.Value.StrengthII ?? false);

					// Float fields are widened to double before writing, which keeps their values
					// exactly; the reader narrows them back to float.
					bw.Write((double) truckItem.Value.GageWidth);
					bw.Write((double) truckItem.Value.TreadWidth);
					bw.Write((double) truckItem.Value.TreadLength);
					bw.Write((double) truckItem.Value.LaneLoad);
					bw.Write((double) truckItem.Value.PMoment);
					bw.Write((double) truckItem.Value.PShear);

					bw.Write(truckItem.Value.IncludeTandem);
					bw.Write((double) truckItem.Value.TandemAxle1);
					bw.Write((double) truckItem.Value.TandemAxle2);
					bw.Write((double) truckItem.Value.TandemAxleSpacing);
					bw.Write(truckItem.Value.IsPermitVehicle);

                    // The axle count comes before the axles so that the reader knows how many
                    // triples of doubles to read for this truck.
                    bw.Write(truckItem.Value.AxleCount);
                    for (int k = 0; k < truckItem.Value.AxleCount; k++)
                    {
                        AXLE axle = truckItem.Value.GetAxle(k);
                        // Each axle is stored as weight, distance adjustment and maximum spacing,
                        // in that order.
                        bw.Write((double) axle.rAxleWeight);
                        bw.Write((double) axle.rAxleDistanceAdj);
                        bw.Write((double) axle.rAxleSpacingMax);
                    }
                }
            }
            catch (System.IO.IOException e)
            {
                // IO and disposed-stream failures are passed on to the caller; nothing is retried.
                throw e;
            }
            catch (System.ObjectDisposedException e2)
            {
                throw e2;
            }

        }

        /// <summary>
        /// Fields that the writer does not store keep whatever values the CTruck constructor gives
        /// them.
        /// </summary>
        public void ReadAnalysisTrucksData(BinaryReader br)
        {
            // The trucks are collected in a local dictionary and only assigned to AnalysisTrucks
            // after the last one is read. A failure partway through therefore leaves the existing
            // collection unchanged.
            try
            {
                // start by creating a new analysis trucks dictionary
                Dictionary<string, CTruck> analysisTrucks = new Dictionary<string, CTruck>();

                // now load the trucks back into it.
                int possibleVehicles = br.ReadInt32();
                // An empty block holds a count of zero, which skips this loop and replaces the
                // collection with an empty dictionary.
                for (int i = 0; i < possibleVehicles; i++)
                {
                    CTruck t = new CTruck();
                    t.Name = br.ReadString();
                    t.IncludeInAnalysis = br.ReadBoolean();
                    t.TruckType = br.ReadString();
                    t.Legal_LoadFactor = br.ReadDouble();
                    t.Permit_LoadFactor = br.ReadDouble();
                    t.InvLoadFactor = br.ReadDouble();
                    t.OpLoadFactor = br.ReadDouble();
                    t.OverrideMPF = br.ReadBoolean();
                    t.MPF = br.ReadDouble();
                    t.DLA_override = br.ReadBoolean();
                    t.DLA_specify = br.ReadDouble();
                    t.Inv_Rating = br.ReadBoolean();
                    t.Op_Rating = br.ReadBoolean();
                    t.StrengthI = br.ReadBoolean();
                    t.StrengthII = br.ReadBoolean();
                    // Narrows each stored double back to float, which gives the float values that
                    // were written.
                    t.GageWidth = (float) br.ReadDouble();
                    t.TreadWidth = (float) br.ReadDouble();
                    t.TreadLength = (float) br.ReadDouble();
                    t.LaneLoad = (float) br.ReadDouble();
                    t.PMoment = (float) br.ReadDouble();
                    t.PShear = (float) br.ReadDouble();
                    t.IncludeTandem = br.ReadBoolean();
                    t.TandemAxle1 = (float) br.ReadDouble();
                    t.TandemAxle2 = (float) br.ReadDouble();
                    t.TandemAxleSpacing = (float) br.ReadDouble();
                    t.IsPermitVehicle = br.ReadBoolean();

                    int count = br.ReadInt32();
                    // Clears any default axles from the new truck so that it ends up with exactly
                    // the count stored in the stream.
                    t.ClearAxles();
                    for (int k = 0; k < count; k++)
                    {
                        AXLE axle = new AXLE();
                        axle.rAxleWeight = (float) br.ReadDouble();
                        axle.rAxleDistanceAdj = (float) br.ReadDouble();
                        axle.rAxleSpacingMax = (float) br.ReadDouble();
                        t.AddAxle(axle);
                    }

                    // If the stream holds the same name twice, Dictionary.Add throws
                    // ArgumentException, which is not caught here. The collection is then left
                    // unchanged.
                    analysisTrucks.Add(t.Name, t);
                }
                // Replaces the dictionary reference, so anyone still holding the old dictionary
                // keeps the old trucks.
                AnalysisTrucks = analysisTrucks;
            }
            catch (System.IO.IOException e)
            {
                throw e;
            }
            catch (System.ObjectDisposedException e2)
            {
                throw e2;
            }
        }

        //-------------------------------------------------
        public void AddZeroTruck()
        {
            // add a fundamental truck - zero load 

            //   first check if any trucks are included in the analysis, 
            //   if not, add a Zero truck so the program can at least run
            bool trucksIncluded = false;
            // With an empty collection this loop does not run, trucksIncluded stays false and the
            // Zero truck is added.
            foreach (KeyValuePair<string, CTruck> t in this.AnalysisTrucks)
            {
                if (t.Value.IncludeInAnalysis == true)
                {
                    trucksIncluded = true;
                    break;
                }
            }

            // This branch is skipped when at least one truck is already included, so the method
            // can be called repeatedly without adding a second truck.
            if (!trucksIncluded)
            {
                //  Need to add another truck, so that there is deflection and rotation
                //  Create a theoretical truck
                if (this.AnalysisTrucks.ContainsKey("Zero"))
                {
                    // An existing "Zero" entry is switched back on as it is, not rebuilt, so any
                    // edits made to it remain.
                    this.AnalysisTrucks["Zero"].IncludeInAnalysis = true;
                }
                else
                {
                    // Create the truck
                    CTruck theoRating = new CTruck();

                    theoRating.IncludeInAnalysis = true;
                    // Configured as a design truck with every load factor at 1.0 and no MPF or DLA
                    // overrides.
                    theoRating.Type = TruckTypes.Design;

                    theoRating.Legal_LoadFactor = 1.0;
                    theoRating.Permit_LoadFactor = 1.0;

                    theoRating.Op_Rating = false;
                    theoRating.Inv_Rating = false;
                    theoRating.InvLoadFactor = 1.0;
                    theoRating.OpLoadFactor = 1.0;

                    theoRating.OverrideMPF = false;
                    theoRating.DLA_override = false;

                    theoRating.LoadFactorType = TruckLoadFactors.Strength_I;

                    // attributes
                    theoRating.Name = "Zero";
                    // Removes any axles the constructor created before the three fixed ones are
                    // added.
                    theoRating.ClearAxles();

                    // HL axles
                    AXLE newAxle = new AXLE();

                    // All three axles weigh 0, placed at distance adjustments 0, 14 and 14 with
                    // maximum spacings 0, 14 and 28, so the layout follows the usual three-axle
                    // pattern while applying no load.
                    newAxle.rAxleWeight = 0.0f;
                    newAxle.rAxleDistanceAdj = 0.0f;
                    newAxle.rAxleSpacingMax = 0.0f;

                    theoRating.AddAxle(newAxle);
                    newAxle = new AXLE();
                    newAxle.rAxleWeight = 0.0f;
                    newAxle.rAxleDistanceAdj = 14.0f;
                    newAxle.rAxleSpacingMax = 14.0f;

                    theoRating.AddAxle(newAxle);

                    newAxle = new AXLE();
                    newAxle.rAxleWeight = 0.0f;
                    newAxle.rAxleDistanceAdj = 14.0f;
                    newAxle.rAxleSpacingMax = 28.0f;

                    theoRating.AddAxle(newAxle);

                    theoRating.GageWidth = 6.0f;
                    theoRating.LaneLoad = 0.0f;
                    theoRating.TreadWidth = 20f;     // for 10 ksi nominal load - used in lieu of tire pressure 
                    theoRating.TreadLength = 10f;    // for 10 ksi nominal load - used in lieu of tire pressure 
                    theoRating.PMoment = 0.0f;
                    theoRating.PShear = 0.0f;

                    // truck configuration
                    theoRating.IncludeTandem = false;
                    theoRating.TandemAxle1 = 0.0f;
                    theoRating.TandemAxle2 = 0.0f;
                    // The tandem is switched off and has zero axle weights; only its spacing is
                    // set, to 4.
                    theoRating.TandemAxleSpacing = 4.0f;

                    theoRating.VehicleComboOption = VehicleComboOptions.TruckPlusLaneORTandemPlusLane;
      

                    // This cannot fail on a duplicate name, because the outer branch already
                    // established that "Zero" is not a key.
                    this.AddAnalysisTruck(theoRating);

                }
            }
        }

        //-------------------------------------------------
        public bool IsTruckIncludedInAnalysis(string truckName)
        {
            // Walks the entries linearly instead of using a keyed lookup; the result is the same,
            // true only when the name exists and that truck is included.
            foreach (KeyValuePair<string, CTruck> truckItem in AnalysisTrucks)
            {
                if (truckItem.Key == truckName)
                {
                    if (truckItem.Value.IncludeInAnalysis)
                        return true;
                }
            }
            // An unknown name gives false, the same as an excluded truck.
            return false;
        }

        //-------------------------------------------------
        public int HowManyTrucksAreIncludedInAnalysis()
        {
            // Counts only trucks with IncludeInAnalysis set, not the size of the dictionary.
            int retValue = 0;
            foreach (KeyValuePair<string, CTruck> truckItem in AnalysisTrucks)
            {
                if (truckItem.Value.IncludeInAnalysis)
                    retValue++;
            }
            return retValue;
        }

        //-------------------------------------------------
        public bool AddAnalysisTruck(CTruck truck)
        {
            // A name that is already present is rejected with false, and the existing truck is
            // kept.
            bool retVal = false;

            if (!(AnalysisTrucks.ContainsKey(truck.Name)))
            {
                // Stores the caller's object itself, so later changes the caller makes to it show
                // up in the library.
                AnalysisTrucks.Add(truck.Name, truck);
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Opening a missing or unreadable file throws from the FileStream constructor, before
        /// anything is added.
        /// </summary>
        public bool AddAnalysisTruck(string filepath)
        {
            bool retVal = false;

            // construct CTruck object from truck file
            CTruck t = new CTruck();
            FileStream fileStream = new FileStream(filepath, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fileStream);
            // The truck is read in CTruck's own file format through ReadData, not the library
            // block format used by ReadAnalysisTrucksData.
            t.ReadData(br);
            br.Close();
            fileStream.Close();

            // When a truck with that name already exists, the loaded truck is discarded and false
            // is returned.
            if (!(AnalysisTrucks.ContainsKey(t.Name)))
            {
                // A truck loaded from a file is always marked as included, whatever the file says.
                t.IncludeInAnalysis = true;
                AnalysisTrucks.Add(t.Name, t);
                retVal = true;
            }
   
            return retVal;
        }

        //-------------------------------------------------
        public bool DeleteAnalysisTruck(string truckName)
        {
            // Returns whether the name existed, so false means nothing was removed.
            bool retVal = AnalysisTrucks.ContainsKey(truckName);
            if (retVal)
                AnalysisTrucks.Remove(truckName);

            return retVal;
        }

        //-------------------------------------------------
        public bool ContainsAnalysisTruck(string truckName)
        {
            return AnalysisTrucks.ContainsKey(truckName);
        }

        //-------------------------------------------------
        public CTruck RetrieveAnalysisTruck(string truckName)
        {
            // Returns null for an unknown name; every method below that uses this result reads a
            // member of it directly, so for those methods the name must exist or a
            // NullReferenceException is thrown.
            if (ContainsAnalysisTruck(truckName))
                return AnalysisTrucks[truckName];
            else
                return null;
        }

        //-------------------------------------------------
        public void ClearAnalysisTrucks()
        {
            // Removes all trucks, including any "Zero" truck; AddZeroTruck can add one again.
            AnalysisTrucks.Clear();
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_Name(string truckName, string newName)
        {
            // The old name must exist in the library.
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            // The new key is added before the old one is removed. If newName is already taken, Add
            // throws ArgumentException before the removal, so the old entry stays in place.
            if (newName != truckName)
            {
                AnalysisTrucks.Add(newName, truckToModify);
                AnalysisTrucks.Remove(truckName);
            }
            // Runs even when the name is unchanged, so the key and Name match afterwards either
            // way.
            truckToModify.Name = newName;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_IncludeInAnalysis(string truckName, bool Include)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            // Turning off every truck leaves nothing included until AddZeroTruck runs again.
            truckToModify.IncludeInAnalysis = Include;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_OpLoadFactor(string truckName, double newOpLoadFactor)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            truckToModify.OpLoadFactor = newOpLoadFactor;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_InvLoadFactor(string truckName, double newInvLoadFactor)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            truckToModify.InvLoadFactor = newInvLoadFactor;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_LegalLoadFactor(string truckName, double newLegalLoadFactor)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            truckToModify.Legal_LoadFactor = newLegalLoadFactor;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_PermitLoadFactor(string truckName, double newPermitLoadFactor)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            truckToModify.Permit_LoadFactor = newPermitLoadFactor;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_MPFvalue(string truckName, double newMPF)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            truckToModify.MPF = newMPF;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_OverrideMPF(string truckName, bool newOverride)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            truckToModify.OverrideMPF = newOverride;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_OverrideDLA(string truckName, bool newComputeDLA)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            // The value given by the caller is stored in DLA_override as it is.
            truckToModify.DLA_override = newComputeDLA;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_SpecifyDLA(string truckName, double newDLAvalue)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            truckToModify.DLA_specify = newDLAvalue;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_Type(string truckName, TruckTypes newTruckType)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            // Sets the enum Type; the string TruckType used in the binary block is not changed
            // here.
            truckToModify.Type = newTruckType;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_LoadFactorType(string truckName, TruckLoadFactors LoadFactor)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            truckToModify.LoadFactorType = LoadFactor;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_InvRating(string truckName, bool InvRating)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            truckToModify.Inv_Rating = InvRating;
        }

        //-------------------------------------------------
        public void ModifyAnalysisTruck_OpRating(string truckName, bool OpRating)
        {
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            truckToModify.Op_Rating = OpRating;
        }

        //-------------------------------------------------
        public double GetInventoryRatingFactor(string truckName)
        {
            // Returns InvLoadFactor for the named truck; the name must exist.
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            return truckToModify.InvLoadFactor;
        }

        //-------------------------------------------------
        public double GetOperatingRatingFactor(string truckName)
        {
            // Returns OpLoadFactor for the named truck; the name must exist.
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            return truckToModify.OpLoadFactor;
        }

        //-------------------------------------------------
        public double GetPermitRatingFactor(string truckName)
        {
            // Returns Permit_LoadFactor for the named truck; the name must exist.
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            return truckToModify.Permit_LoadFactor;
        }

        //-------------------------------------------------
        public double GetLegalRatingFactor(string truckName)
        {
            // Returns Legal_LoadFactor for the named truck; the name must exist.
            CTruck truckToModify = RetrieveAnalysisTruck(truckName);
            return truckToModify.Legal_LoadFactor;
        }
    }
}
