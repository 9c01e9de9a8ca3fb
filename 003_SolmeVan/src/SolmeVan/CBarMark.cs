using System;
using System.IO;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;




namespace SolmeVan
{
	/// <summary>
	/// A bar mark as listed on the schedule. [Serializable] lets the runtime serializer save every
	/// field, public ones included, while WriteData and ReadData carry only a fixed subset in a
	/// fixed order.
	/// </summary>
	[Serializable]
	public class CBarMark
	{
        private BarLocationTypes m_eLocationType;
        private String m_sMark;
		private Int32 m_iQuantity;
		private Int32 m_iNSets;
		private float m_rSpacing;
		private Int32 m_iSize;
		private BarShapeTypes m_eShape;
		private float m_rLength;
		private float m_rHorizLegLength;
		private float m_rVertLegLength;
		private float m_rCenterLength;
		private float m_rSpliceLength;
		private float m_rTotalWeight;
		private float m_rFillDepth;
        private int m_iNumberOfLayers;
        private float m_rAsRequired;
        /// <summary>
        /// AsProvided, SheetsContributing, Truck, EpoxyCoated and the nest and adder fields below
        /// are not in the WriteData stream, nor are FillDepth and AsRequired, so after ReadData
        /// they keep whatever value the object already had.
        /// </summary>
        public float AsProvided;
        public string SheetsContributing, Truck;
        public bool EpoxyCoated;



        public int    NestSize;
        public double NestSpacing;
        public int    AdderSize;
        public double AdderSpacing;
	
        /// <summary>
        /// default constructor, sets all vars to default
        /// </summary>
		public CBarMark() 
		{
            m_eLocationType = BarLocationTypes.BottomSlabInsideFace;
			m_sMark    = "";

			m_iQuantity = 0;
			m_iNSets    = 0;
			m_rSpacing  = 0.0F;
			m_iSize     = 4;
			m_eShape    = BarShapeTypes.Straight;
			m_rLength   = 0.0F;

			m_rHorizLegLength = 0.0F;
			m_rVertLegLength  = 0.0F;

			m_rCenterLength = 0.0F;
			m_rSpliceLength = 0.0F;

			m_rTotalWeight = 0.0F;
			m_rFillDepth   = 0.0F;
            // ReadData leaves the layer count untouched for files at version 1.8 or below, so a
            // new mark read from such a file keeps this 1.
            m_iNumberOfLayers = 1;
            m_rAsRequired  = 0.0F;
            AsProvided = 0.0F;
            // Truck is not set here and stays null until assigned.
            SheetsContributing = "None";
            NestSize    = 0;
            NestSpacing = 0.0;
            AdderSize    = 0;
            AdderSpacing = 0.0;
            EpoxyCoated = false;
		}
		
        /// <summary>
        /// writes data to the BinaryWriter
        /// </summary>
        /// <param name="bw"></param>
		public void WriteData( BinaryWriter bw ) 
		{
			// Writes the fields in the exact order ReadData reads them. Floats are widened to
			// double, so each takes 8 bytes in the stream and ReadData narrows it back.
			try 
			{
                // Enums go out as their Int32 values, so renumbering BarLocationTypes or
                // BarShapeTypes changes what saved files mean.
                bw.Write((Int32)m_eLocationType);
                // BinaryWriter writes the string length-prefixed and throws ArgumentNullException
                // for a null Mark.
                bw.Write(m_sMark);

				bw.Write(m_iQuantity);
				bw.Write(m_iNSets);
				bw.Write((double)m_rSpacing);
				bw.Write(m_iSize);
				bw.Write((Int32)m_eShape);
				bw.Write((double)m_rLength);
				bw.Write((double)m_rHorizLegLength);
				bw.Write((double)m_rVertLegLength);
				bw.Write((double)m_rCenterLength);
				bw.Write((double)m_rSpliceLength);
				bw.Write((double)m_rTotalWeight);
                // The layer count is written last and ReadData reads it only for versions above
                // 1.8, so any field added later goes after it behind its own version check.
                bw.Write(m_iNumberOfLayers);
			}
			catch (IOException ex) 
			{
				throw ex;
			}
			catch (ObjectDisposedException ex) 
			{
				throw ex;
			}
		}

        /// <summary>
        /// reads data from the BinaryReader
        /// </summary>
        /// <param name="br"></param>
        /// <param name="rFileVersion"></param>
        public void ReadData(BinaryReader br, float rFileVersion) 
		{
			// rFileVersion is the version of the file being read. A stream that ends early raises
			// EndOfStreamException, which is an IOException and is rethrown.
			try
			{
                // Casting an Int32 to an enum does not check it, so an unknown value is kept as it
                // is.
                m_eLocationType = (BarLocationTypes)br.ReadInt32();
                m_sMark = br.ReadString();

				m_iQuantity = br.ReadInt32();
				m_iNSets = br.ReadInt32();
				m_rSpacing = (float)br.ReadDouble();
				m_iSize = br.ReadInt32();
				m_eShape = (BarShapeTypes)br.ReadInt32();
				m_rLength = (float)br.ReadDouble();
				m_rHorizLegLength = (float)br.ReadDouble();
				m_rVertLegLength  = (float)br.ReadDouble();
				m_rCenterLength = (float)br.ReadDouble();
				m_rSpliceLength = (float)br.ReadDouble();
				m_rTotalWeight = (float)br.ReadDouble();

                // Records from files at version 1.8 or below end after TotalWeight; reading the
                // count from them would take the first field of the next record.
                if (rFileVersion > 1.8f)
                {
                    m_iNumberOfLayers = br.ReadInt32();
                }
			}
			catch (IOException ex) 
			{
				throw ex;
			}
			catch (ObjectDisposedException ex) 
			{
				throw ex;
			}
		}

        /// <summary>
        /// gets or sets the barlocationtype
        /// </summary>
        public BarLocationTypes LocationType
        {
            set
            {
                m_eLocationType = value;
            }
            get
            {
                return m_eLocationType;
            }
        }

		public override string ToString()
		{
            // Mark and size are padded left-aligned to five characters, and spacings right-aligned
            // to two.
            return string.Format("{0,-5} - {1,-5} @ {2,2} in || Adder: {3,-5} @ {4,2} in || Nest: {5,-5} @ {6,2} in", m_sMark, m_iSize, m_rSpacing, AdderSize / 100.0, AdderSpacing, NestSize, NestSpacing, m_rTotalWeight, Truck);
		}

        /// <summary>
        /// gets or sets the bar mark
        /// </summary>
        public String Mark
        {
            set
            {
                m_sMark = value;
            }
            get
            {
                return m_sMark;
            }
        }

        /// <summary>
        /// gets or sets the quantity of bars
        /// </summary>
        public Int32 Quantity
        {
            set
            {
                m_iQuantity = value;
            }
            get
            {
                return m_iQuantity;
            }
        }

        /// <summary>
        /// gets or sets the number of bar sets
        /// </summary>
        public Int32 NumberOfSets
        {
            set
            {
                m_iNSets = value;
            }
            get
            {
                return m_iNSets;
            }
        }

        /// <summary>
        /// gets or sets the spacing between bars
        /// </summary>
        public float Spacing
        {
            set
            {
                m_rSpacing = value;
            }
            get
            {
                return m_rSpacing;
            }
        }

        /// <summary>
        /// gets or sets the bar size
        /// </summary>
        public Int32 Size
        {
            set
            {
                m_iSize = value;
            }
            get
            {
                return m_iSize;
            }
        }

        /// <summary>
        /// gets or sets the bar shape
        /// </summary>
        public BarShapeTypes Shape
        {
            set
            {
                m_eShape = value;
            }
            get
            {
                return m_eShape;
            }
        }

        /// <summary>
        /// gets or sets the bar length
        /// </summary>
        public float Length
        {
            set
            {
                m_rLength = value;
            }
            get
            {
                return m_rLength;
            }
        }

        /// <summary>
        /// gets or sets the horizontal length leg
        /// </summary>
        public float HorizLegLength
        {
            set
            {
                m_rHorizLegLength = value;
            }
            get
            {
                return m_rHorizLegLength;
            }
        }

        /// <summary>
        /// gets or sets the vertical length leg
        /// </summary>
        public float VertLegLength
        {
            set
            {
                m_rVertLegLength = value;
            }
            get
            {
                return m_rVertLegLength;
            }
        }

        /// <summary>
        /// gets or sets the center length of the bar
        /// </summary>
        public float CenterLength
        {
            set
            {
                m_rCenterLength = value;
            }
            get
            {
                return m_rCenterLength;
            }
        }

        /// <summary>
        /// gets or sets the splice length of the bar
        /// </summary>
        public float SpliceLength
        {
            set
            {
                m_rSpliceLength = value;
            }
            get
            {
                return m_rSpliceLength;
            }
        }

        /// <summary>
        /// gets or sets the TotalWeight
        /// </summary>
        public float TotalWeight
        {
            set
            {
                m_rTotalWeight = value;
            }
            get
            {
                return m_rTotalWeight;
            }
        }

        /// <summary>
        /// gets or sets the FillDepth value
        /// </summary>
        public float FillDepth
        {
            set
            {
                m_rFillDepth = value;
            }
            get
            {
                return m_rFillDepth;
            }
        }

        /// <summary>
        /// gets or sets the NumberOfLayers
        /// </summary>
        public int NumberOfLayers
        {
            set
            {
                m_iNumberOfLayers = value;
            }
            get
            {
                return m_iNumberOfLayers;
            }
        }
        /// <summary>
        /// gets or sets the AsRequired
        /// </summary>
        public float AsRequired
        {
            set
            {
                m_rAsRequired = value;
            }
            get
            {
                return m_rAsRequired;
            }
        }
    }
}
