/*
 * Describes one design vehicle for rating: an ordered list of axles with a weight and two spacing
 * values each, optional tandem axles, a lane load, tread and gage dimensions, and public rating
 * settings such as load factors and override flags. The constructors build preset vehicles: either
 * the three-axle HL-93, or one of the CA-P5, CA-P9 and CA-P13 permit trucks with 5, 9 or 13 axles.
 * Copy transfers settings and axles from another instance. WriteData and ReadData store the
 * geometric data in a fixed binary order that the two methods must keep in step. The load-factor
 * and rating fields travel only through Copy or runtime serialization, never through that binary
 * record.
 */
using System;
using System.Collections;

namespace Evvivex
{
    /// <summary>
    /// Runtime serialization through this attribute stores every field, including the rating
    /// settings and obsolete members that WriteData leaves out.
    /// </summary>
    [Serializable()]
    public class CTruck
    {
        ////######################################################################################################
        //===================================================================
        //=== PRIVATE AND PROTECTED DATA
        //===================================================================
        public bool IncludeInAnalysis = false;
        /// <summary>
        /// Legal_LoadFactor, Permit_LoadFactor, InvLoadFactor and OpLoadFactor stay 0 unless the
        /// permit constructor, Copy or a caller sets them. None of them is written by WriteData or
        /// restored by ReadData.
        /// </summary>
        public double Legal_LoadFactor;
        public double Permit_LoadFactor;
        public double InvLoadFactor;
        public double OpLoadFactor;
        public bool OverrideMPF = false;
        public double MPF;
        public bool DLA_override = false;
        public double DLA_specify;
        public bool Inv_Rating = false;
        public bool Op_Rating = false;
        public TruckLoadFactors LoadFactorType;
        public TruckTypes Type;

        /*renamed to type*/
        [Obsolete()]
        public string TruckType;

        //Obsolete
        [Obsolete()]
        public bool? StrengthI = null; //Possibly obsolete
        [Obsolete()]
        public bool? StrengthII = null; //Possibly obsolete

        /// <summary>
        /// m_sName through m_eVehicleComboOptions, together with the axles and m_bIsPermitVehicle,
        /// make up the binary record that WriteData writes and ReadData reads back.
        /// </summary>
        protected string m_sName;
        /// <summary>
        /// Holds AXLE entries in the order they were added. Both constructors create the list, and
        /// Copy and ReadData empty and refill this same list rather than replacing it.
        /// </summary>
        protected ArrayList m_oAxles;
        protected float m_rGageWidth;
        protected float m_rTreadWidth;
        protected float m_rTreadLength;
        protected float m_rLaneLoad;
        protected float m_rPMoment;
        protected float m_rPShear;

        protected bool m_bIncludeTandem;
        protected float m_rTandemAxle1;
        protected float m_rTandemAxle2;
        protected float m_rTandemAxleSpac;

        protected VehicleComboOptions m_eVehicleComboOptions;

        [Obsolete()]
        protected bool m_bIsPermitVehicle;

        /// <summary>
        /// Written as the first value of every record. ReadData compares the value it reads against
        /// 1.0 to decide whether the trailing permit flag is present, so records written with 1.01
        /// include it.
        /// </summary>
        private float m_rFileVersion = 1.01f;


        ////######################################################################################################
        //===================================================================
        //=== CONSTRUCTION
        //===================================================================

        public CTruck()
            //=========================================================================
            // Default truck is American HL93
            //=========================================================================
        {
            // This preset has three axles weighing 8, 32 and 32 (72 in total), a tandem of 25 + 25
            // with spacing 4, and a lane load of 0.64. The load factors and Type keep their
            // defaults.
            m_sName = "HL-93";
            m_oAxles = new ArrayList();
            AXLE sAxle;
            sAxle = new AXLE();
            sAxle.rAxleWeight = 8;
            sAxle.rAxleDistanceAdj = 0;
            sAxle.rAxleSpacingMax = 0;
            m_oAxles.Add(sAxle);
            sAxle = new AXLE();
            sAxle.rAxleWeight = 32;
            sAxle.rAxleDistanceAdj = 14;
            sAxle.rAxleSpacingMax = 14;
            m_oAxles.Add(sAxle);
            sAxle = new AXLE();
            sAxle.rAxleWeight = 32;
            sAxle.rAxleDistanceAdj = 14;
            // For this third axle the maximum spacing (28) differs from the adjusted distance
            // (14), whereas the first two axles use the same value for both.
            sAxle.rAxleSpacingMax = 28;
            m_oAxles.Add(sAxle);
            m_rGageWidth = 6.0F;
            m_rLaneLoad = 0.64F;
            m_rTreadWidth = 20.0F;
            m_rTreadLength = 10.0F;
            m_rPMoment = 0.0F;
            m_rPShear = 0.0F;

            m_bIncludeTandem = true;
            m_rTandemAxle1 = 25;
            m_rTandemAxle2 = 25;
            m_rTandemAxleSpac = 4;

            m_eVehicleComboOptions = VehicleComboOptions.TruckPlusLaneORTandemPlusLane;
            m_bIsPermitVehicle = false;

        }

        /// <summary>
        /// Chooses a preset by exact, case-sensitive match on TruckName. Any other value, including
        /// null, produces the same HL-93 truck as the parameterless constructor.
        /// </summary>
        public CTruck(string TruckName)
            //
            //=========================================================================
            // Default truck is American HL93
            //=========================================================================
        {
            if ((TruckName == "CA-P5") || (TruckName == "CA-P9") || (TruckName == "CA-P13"))
            {
                // The name starts as the smallest matching preset and is overwritten as each
                // larger preset adds its axles, so for the three permit names the final name
                // equals TruckName.
                m_sName = "CA-P5";
                m_oAxles = new ArrayList();
                AXLE sAxle;
                sAxle = new AXLE();
                sAxle.rAxleWeight = 26;
                sAxle.rAxleDistanceAdj = 0;
                sAxle.rAxleSpacingMax = 0;
                m_oAxles.Add(sAxle);
                sAxle = new AXLE();
                sAxle.rAxleWeight = 24;
                sAxle.rAxleDistanceAdj = 16.875f;
                sAxle.rAxleSpacingMax = 16.875f;
                m_oAxles.Add(sAxle);
                sAxle = new AXLE();
                sAxle.rAxleWeight = 24;
                sAxle.rAxleDistanceAdj = 2.25f;
                sAxle.rAxleSpacingMax = 2.25f;
                m_oAxles.Add(sAxle);
                sAxle = new AXLE();
                sAxle.rAxleWeight = 24;
                sAxle.rAxleDistanceAdj = 16.875f;
                sAxle.rAxleSpacingMax = 16.875f;
                m_oAxles.Add(sAxle);
                sAxle = new AXLE();
                sAxle.rAxleWeight = 24;
                sAxle.rAxleDistanceAdj = 2.25f;
                sAxle.rAxleSpacingMax = 2.25f;
                m_oAxles.Add(sAxle);
                // After the first axle (26), each permit preset is built from pairs of 24-weight
                // axles 2.25 apart, with 16.875 between pairs. CA-P9 adds two pairs, giving 9
                // axles and 218 in total, against 122 for CA-P5.
                if ((TruckName == "CA-P9") || (TruckName == "CA-P13"))
                {
                    m_sName = "CA-P9";
                    //-- add 4 axles if P9 or P13
                    sAxle = new AXLE();
                    sAxle.rAxleWeight = 24;
                    sAxle.rAxleDistanceAdj = 16.875f;
                    sAxle.rAxleSpacingMax = 16.875f;
                    m_oAxles.Add(sAxle);
                    sAxle = new AXLE();
                    sAxle.rAxleWeight = 24;
                    sAxle.rAxleDistanceAdj = 2.25f;
                    sAxle.rAxleSpacingMax = 2.25f;
                    m_oAxles.Add(sAxle);
                    sAxle = new AXLE();
                    sAxle.rAxleWeight = 24;
                    sAxle.rAxleDistanceAdj = 16.875f;
                    sAxle.rAxleSpacingMax = 16.875f;
                    m_oAxles.Add(sAxle);
                    sAxle = new AXLE();
                    sAxle.rAxleWeight = 24;
                    sAxle.rAxleDistanceAdj = 2.25f;
                    sAxle.rAxleSpacingMax = 2.25f;
                    m_oAxles.Add(sAxle);
                    // CA-P13 adds two more pairs, giving 13 axles and a total of 26 + 12 × 24 =
                    // 314.
                    if (TruckName == "CA-P13")
                    {
                        m_sName = "CA-P13";
                        //-- add 4 ore axles if P13
                        sAxle = new AXLE();
                        sAxle.rAxleWeight = 24;
                        sAxle.rAxleDistanceAdj = 16.875f;
                        sAxle.rAxleSpacingMax = 16.875f;
                        m_oAxles.Add(sAxle);
                        sAxle = new AXLE();
                        sAxle.rAxleWeight = 24;
                        sAxle.rAxleDistanceAdj = 2.25f;
                        sAxle.rAxleSpacingMax = 2.25f;
                        m_oAxles.Add(sAxle);
                        sAxle = new AXLE();
                        sAxle.rAxleWeight = 24;
                        sAxle.rAxleDistanceAdj = 16.875f;
                        sAxle.rAxleSpacingMax = 16.875f;
                        m_oAxles.Add(sAxle);
                        sAxle = new AXLE();
                        sAxle.rAxleWeight = 24;
                        sAxle.rAxleDistanceAdj = 2.25f;
                        sAxle.rAxleSpacingMax = 2.25f;
                        m_oAxles.Add(sAxle);
                    }
                }
                m_rGageWidth = 6.0F;
                // Permit presets carry no lane load and no tandem, so for them only the axle
                // weights can make IsZero return false.
                m_rLaneLoad = 0.0F;
                m_rTreadWidth = 20.0F;
                m_rTreadLength = 10.0F;
                m_rPMoment = 0.0F;
                m_rPShear = 0.0F;

                m_bIncludeTandem = false;
                m_rTandemAxle1 = 0;
                m_rTandemAxle2 = 0;
                m_rTandemAxleSpac = 0;

                m_eVehicleComboOptions = VehicleComboOptions.TruckPlusLaneORTandemPlusLane;
                m_bIsPermitVehicle = true;
                //Set to prevent the OpLoadFactor value from being 0
                //(and by extension a division by zero).
                OpLoadFactor = 1.35f;
                // The other three factors also get fixed values here; in the HL-93 branch all four
                // stay 0.
                InvLoadFactor = 1.75;
                Legal_LoadFactor = 1.75;
                Permit_LoadFactor = 1.35;
                // Only this branch assigns Type; HL-93 trucks keep the enum's default value.
                Type = TruckTypes.Permit;
            }
            else
            {
                // This branch repeats the parameterless constructor line for line, so any change
                // to the HL-93 preset has to be made in both places to keep the two ways of
                // creating it identical.
                m_sName = "HL-93";
                m_oAxles = new ArrayList();
                AXLE sAxle;
                sAxle = new AXLE();
                sAxle.rAxleWeight = 8;
                sAxle.rAxleDistanceAdj = 0;
                sAxle.rAxleSpacingMax = 0;
                m_oAxles.Add(sAxle);
                sAxle = new AXLE();
                sAxle.rAxleWeight = 32;
                sAxle.rAxleDistanceAdj = 14;
                sAxle.rAxleSpacingMax = 14;
                m_oAxles.Add(sAxle);
                sAxle = new AXLE();
                sAxle.rAxleWeight = 32;
                sAxle.rAxleDistanceAdj = 14;
                sAxle.rAxleSpacingMax = 28;
                m_oAxles.Add(sAxle);
                m_rGageWidth = 6.0F;
                m_rLaneLoad = 0.64F;
                m_rTreadWidth = 20.0F;
                m_rTreadLength = 10.0F;
                m_rPMoment = 0.0F;
                m_rPShear = 0.0F;

                m_bIncludeTandem = true;
                m_rTandemAxle1 = 25;
                m_rTandemAxle2 = 25;
                m_rTandemAxleSpac = 4;

                m_eVehicleComboOptions = VehicleComboOptions.TruckPlusLaneORTandemPlusLane;
                m_bIsPermitVehicle = false;

            }
        }


        ////######################################################################################################
        //===================================================================
        //=== PUBLIC and PRIVATE METHODS
        //===================================================================
        //=============================================================================================================
        public void Copy(
        CTruck oTruck
        )
        {
            //--- basic truck data ---
            this.IncludeInAnalysis = oTruck.IncludeInAnalysis;
            // Copy goes through the public fields and properties. IsPermitVehicle and the obsolete
            // TruckType, StrengthI and StrengthII are not transferred, so the target keeps its own
            // values for them. A null oTruck throws NullReferenceException on the first access.
            this.Type = oTruck.Type;
            this.Legal_LoadFactor = oTruck.Legal_LoadFactor;
            this.Permit_LoadFactor = oTruck.Permit_LoadFactor;
            this.InvLoadFactor = oTruck.InvLoadFactor;
            this.OpLoadFactor = oTruck.OpLoadFactor;
            this.OverrideMPF = oTruck.OverrideMPF;
            this.MPF = oTruck.MPF;
            this.DLA_override = oTruck.DLA_override;
            this.DLA_specify = oTruck.DLA_specify;
            this.Inv_Rating = oTruck.Inv_Rating;
            this.Op_Rating = oTruck.Op_Rating;
            this.LoadFactorType = oTruck.LoadFactorType;
            this.Name = oTruck.Name;
            this.GageWidth = oTruck.GageWidth;
            this.LaneLoad = oTruck.LaneLoad;
            this.TreadWidth = oTruck.TreadWidth;
            this.TreadLength = oTruck.TreadLength;
            this.PMoment = oTruck.PMoment;
            this.PShear = oTruck.PShear;
            this.IncludeTandem = oTruck.IncludeTandem;
            this.TandemAxle1 = oTruck.TandemAxle1;
            this.TandemAxle2 = oTruck.TandemAxle2;
            this.TandemAxleSpacing = oTruck.TandemAxleSpacing;
            this.VehicleComboOption = oTruck.VehicleComboOption;

            //--- axle data ---
            ClearAxles();
            // Axles are cleared first and then re-added in source order. If oTruck is this same
            // instance, clearing also empties the source, so the truck ends with no axles.
            for (int i = 0; i < oTruck.AxleCount; i++)
            {
                this.AddAxle(oTruck.GetAxle(i));
            }
        }
        //=============================================================================================================
        public void WriteData(
        System.IO.BinaryWriter bw
        )
        {
            try
            {
                // The version goes first as a double, so 1.01f is widened here and ReadData
                // narrows it back to exactly 1.01f.
                bw.Write((double)m_rFileVersion);

                //--- basic truck data ---
                bw.Write(m_sName);
                // Every float is widened to a double on write and narrowed back on read, so values
                // round-trip exactly at 8 bytes each.
                bw.Write((double)m_rGageWidth);
                bw.Write((double)m_rLaneLoad);
                bw.Write((double)m_rTreadWidth);
                bw.Write((double)m_rTreadLength);
                bw.Write((double)m_rPMoment);
                bw.Write((double)m_rPShear);
                bw.Write(m_bIncludeTandem);
                bw.Write((double)m_rTandemAxle1);
                bw.Write((double)m_rTandemAxle2);
                bw.Write((double)m_rTandemAxleSpac);
                // The enum is stored as its int value, and ReadData casts whatever int it reads
                // straight back to the enum.
                bw.Write((int)m_eVehicleComboOptions);

                //--- axle data ---
                bw.Write(m_oAxles.Count); //long enough to save "totals" of axles
                // After the Int32 count, each axle takes three doubles (weight, adjusted distance,
                // maximum spacing), which is 24 bytes per axle. The HL-93 preset therefore adds 4
                // + 72 bytes here.
                for (int i = 0; i < m_oAxles.Count; i++)
                {
                    AXLE sAxle = new AXLE();
                    sAxle = (AXLE)m_oAxles[i];
                    bw.Write((double)sAxle.rAxleWeight);
                    bw.Write((double)sAxle.rAxleDistanceAdj);
                    bw.Write((double)sAxle.rAxleSpacingMax);
                }
                // The permit flag is the last value, and it is the only one ReadData treats as
                // optional.
                bw.Write(m_bIsPermitVehicle);
            }
            catch (System.IO.IOException ex)
            {
                throw ex;
            }
            catch (System.ObjectDisposedException ex)
            {
                throw ex;
            }
        }
        //=============================================================================================================
        public void ReadData(
        System.IO.BinaryReader br
        )
        {
            try
            {
                float rFileVersion = 0.0F;
                // The version is read before anything else because it decides, at the end, whether
                // the permit flag follows.
                rFileVersion = (float)br.ReadDouble();

                //--- basic truck data ---
                m_sName = br.ReadString();
                // Each read must match the type and position of the corresponding write in
                // WriteData; any mismatch shifts every later value.
                m_rGageWidth = (float)br.ReadDouble();
                m_rLaneLoad = (float)br.ReadDouble();
                m_rTreadWidth = (float)br.ReadDouble();
                m_rTreadLength = (float)br.ReadDouble();
                m_rPMoment = (float)br.ReadDouble();
                m_rPShear = (float)br.ReadDouble();
                m_bIncludeTandem = br.ReadBoolean();
                m_rTandemAxle1 = (float)br.ReadDouble();
                m_rTandemAxle2 = (float)br.ReadDouble();
                m_rTandemAxleSpac = (float)br.ReadDouble();
                m_eVehicleComboOptions = (VehicleComboOptions)br.ReadInt32();

                //--- axle data ---
                int nAxles = br.ReadInt32();
                // Fields are assigned as they are read, so an exception part way through leaves
                // the truck partly overwritten, with old or incomplete axle data.
                m_oAxles.Clear();
                for (int i = 0; i < nAxles; i++)
                {
                    AXLE sAxle = new AXLE();
                    sAxle.rAxleWeight = (float)br.ReadDouble();
                    sAxle.rAxleDistanceAdj = (float)br.ReadDouble();
                    sAxle.rAxleSpacingMax = (float)br.ReadDouble();
                    m_oAxles.Add(sAxle);
                }
                // Records with version 1.0 or lower end after the axles. For those records
                // m_bIsPermitVehicle keeps the value the object already had, such as the one set
                // by its constructor.
                if (rFileVersion > 1.0F)
                {
                    m_bIsPermitVehicle = br.ReadBoolean();
                }
            }
            catch (System.IO.IOException ex)
            {
                throw ex;
            }
            catch (System.ObjectDisposedException ex)
            {
                throw ex;
            }
        }
        //=============================================================================================================
        public AXLE GetAxle(
        int iAxleIndex
        )
        {
            // Casts the stored object back to AXLE; an index outside 0 to AxleCount - 1 throws
            // ArgumentOutOfRangeException.
            return (AXLE)m_oAxles[iAxleIndex];
        }
        //=============================================================================================================
        public void SetAxle(
        AXLE sAxle,
        int iAxleIndex
        )
        {
            // Replaces an existing slot only. It cannot append, because the ArrayList indexer
            // rejects an index equal to Count.
            m_oAxles[iAxleIndex] = sAxle;
        }
        //=============================================================================================================
        public void AddAxle(
        AXLE sAxle
        )
        {
            m_oAxles.Add(sAxle);
        }
        //=============================================================================================================
        public void RemoveAxle(
        int iAxleToRemove
        )
        {
            // Later axles shift down one position, so an index a caller held past this point
            // refers to a different axle afterwards.
            m_oAxles.RemoveAt(iAxleToRemove);
        }
        //=============================================================================================================
        public int AxleCount
        {
            get
            {
                return m_oAxles.Count;
            }
        }
        //=============================================================================================================
        public bool IsZero()
        {
            // Weights are compared exactly rather than through CMathLib, and an empty axle list
            // passes this loop.
            foreach (AXLE sAxle in m_oAxles)
                if (sAxle.rAxleWeight != 0) return false;
            // Tandem weights count even when IncludeTandem is false. PMoment, PShear and the
            // rating fields are not examined.
            if ((this.TandemAxle1 != 0) || (this.TandemAxle2 != 0)) return false;
            if (this.LaneLoad != 0) return false;

            return true;
        }
        //=============================================================================================================
        public void ClearAxles()
        {
            // Copy calls this before refilling, and it leaves AxleCount at 0.
            m_oAxles.Clear();
        }
        //=============================================================================================================
        public float GageWidth
        {
            get
            {
                return m_rGageWidth;
            }
            set
            {
                m_rGageWidth = value;
            }
        }
        //=============================================================================================================
        public float LaneLoad
        {
            get
            {
                return m_rLaneLoad;
            }
            set
            {
                m_rLaneLoad = value;
            }
        }
        //=============================================================================================================
        public float TreadWidth
        {
            get
            {
                return m_rTreadWidth;
            }
            set
            {
                m_rTreadWidth = value;
            }
        }
        //=============================================================================================================
        public float TreadLength
        {
            get
            {
                return m_rTreadLength;
            }
            set
            {
                m_rTreadLength = value;
            }
        }
        //=============================================================================================================
        public bool IncludeTandem
        {
            get
            {
                return m_bIncludeTandem;
            }
            set
            {
                m_bIncludeTandem = value;
            }
        }
        //=============================================================================================================
        public float TandemAxle1
        {
            get
            {
                return m_rTandemAxle1;
            }
            set
            {
                m_rTandemAxle1 = value;
            }
        }
        //=============================================================================================================
        public float TandemAxle2
        {
            get
            {
                return m_rTandemAxle2;
            }
            set
            {
                m_rTandemAxle2 = value;
            }
        }
        //=============================================================================================================
        public float TandemAxleSpacing
        {
            get
            {
                return m_rTandemAxleSpac;
            }
            set
            {
                m_rTandemAxleSpac = value;
            }
        }
        //=============================================================================================================
        public VehicleComboOptions VehicleComboOption
        {
            get
            {
                return m_eVehicleComboOptions;
            }
            set
            {
                m_eVehicleComboOptions = value;
            }
        }
        //=============================================================================================================
        public string Name
        {
            get
            {
                return m_sName;
            }
            set
            {
                m_sName = value;
            }
        }
        //=============================================================================================================
        public float PMoment
        {
            get
            {
                return m_rPMoment;
            }
            set
            {
                m_rPMoment = value;
            }
        }
        //=============================================================================================================
        public float PShear
        {
            get
            {
                return m_rPShear;
            }
            set
            {
                m_rPShear = value;
            }
        }

        /// <summary>
        /// Although obsolete, its backing field is still set by both constructors and still stored
        /// by WriteData and ReadData.
        /// </summary>
        [Obsolete()]
        public bool IsPermitVehicle
        {
            get
            {
                return m_bIsPermitVehicle;
            }
            set
            {
                m_bIsPermitVehicle = value;
            }
        }
        //=============================================================================================================
    }
}
