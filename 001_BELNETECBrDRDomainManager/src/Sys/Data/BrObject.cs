using System;
using BELNETEC.BrDR.Sys.Units;

namespace BELNETEC.BrDR.Sys.Data
{
    /// <summary>
    /// The value of one attribute of a domain object, read and written through its owner; the data dictionary's initializer
    /// of (table, attribute) gives its default, limits and units. A real value is kept in the attribute's stored unit.
    /// </summary>
    public abstract class BrObject
    {
        private readonly Func<object> m_Get;
        private readonly Action<object> m_Set;

        protected BrObject(string sTableName, string sAttributeName, Func<object> get, Action<object> set)
        {
            m_Get = get;
            m_Set = set;
            Initializer = SysDataDictionary.GetInitializer(sTableName, sAttributeName) ?? new BrObjectInitializer();
        }

        public BrObjectInitializer Initializer { get; }

        public bool IsReadOnly { get; private set; }

        protected object Value
        {
            get => m_Get();
            set
            {
                if (!IsReadOnly)
                    m_Set(value);
            }
        }

        public bool IsNull() => Value == null;

        public void SetNull() => Value = null;

        public void SetReadOnly(bool bReadOnly) => IsReadOnly = bReadOnly;

        /// <summary>
        /// Sets the dictionary's default for the system of units (10402 SI, else US), or null where it has none.
        /// </summary>
        public void SetDefault(int iSystemUnitId)
        {
            Value = Initializer.NullDefault ? null : DefaultValue(iSystemUnitId == 10402);
        }

        public void SetDefault() => SetDefault(10401);

        protected abstract object DefaultValue(bool bIsSi);

        public override string ToString() => Value?.ToString() ?? string.Empty;
    }

    public class BrString : BrObject
    {
        public BrString(string sTableName, string sAttributeName, Func<object> get, Action<object> set) : base(sTableName, sAttributeName, get, set) { }

        public string GetValue() => (string)Value;

        public void SetValue(string sValue) => Value = sValue;

        public int GetMaxLength() => Initializer.StringMaxLength;

        protected override object DefaultValue(bool bIsSi) => Initializer.StringDefaultValue;
    }

    public class BrInt : BrObject
    {
        public BrInt(string sTableName, string sAttributeName, Func<object> get, Action<object> set) : base(sTableName, sAttributeName, get, set) { }

        public int GetValue() => Convert.ToInt32(Value ?? 0);

        public void SetValue(int iValue) => Value = iValue;

        protected override object DefaultValue(bool bIsSi) => Initializer.IntDefaultValue;
    }

    public class BrBool : BrObject
    {
        public BrBool(string sTableName, string sAttributeName, Func<object> get, Action<object> set) : base(sTableName, sAttributeName, get, set) { }

        public bool GetValue() => (bool?)Value ?? false;

        public void SetValue(bool bValue) => Value = bValue;

        protected override object DefaultValue(bool bIsSi) => Initializer.BoolDefaultValue;
    }

    /// <summary>
    /// A system type id (abw_sys_type) of the attribute's type category.
    /// </summary>
    public class BrType : BrObject
    {
        public BrType(string sTableName, string sAttributeName, Func<object> get, Action<object> set) : base(sTableName, sAttributeName, get, set) { }

        public int GetValue() => Convert.ToInt32(Value ?? 0);

        public void SetValue(int iTypeId) => Value = iTypeId;

        public void SetCurrentTypeId(int iTypeId) => SetValue(iTypeId);

        protected override object DefaultValue(bool bIsSi) => Initializer.TypeDefaultTypeId;
    }

    public class BrDateTime : BrObject
    {
        public BrDateTime(string sTableName, string sAttributeName, Func<object> get, Action<object> set) : base(sTableName, sAttributeName, get, set) { }

        public DateTime GetValue() => (DateTime?)Value ?? DateTime.MinValue;

        public void SetValue(DateTime dtValue) => Value = dtValue;

        protected override object DefaultValue(bool bIsSi) => Initializer.TimeDefaultValue;
    }

    /// <summary>
    /// A real value: given and returned in any unit of the attribute's category, kept in its stored unit.
    /// </summary>
    public class BrDouble : BrObject
    {
        public BrDouble(string sTableName, string sAttributeName, Func<object> get, Action<object> set) : base(sTableName, sAttributeName, get, set) { }

        public double GetValue(int iUnitId) => SysUnits.Convert(GetValue(), Initializer.StoredUnitId, iUnitId);

        public void SetValue(double dValue, int iUnitId) => SetValue((double?)SysUnits.Convert(dValue, iUnitId, Initializer.StoredUnitId));

        /// <summary>
        /// The value in the stored unit.
        /// </summary>
        public double GetValue() => Convert.ToDouble(Value ?? 0.0);

        public void SetValue(double? dValue) => Value = dValue;

        /// <summary>
        /// The unit a value is shown in for the system of units (10402 SI, else US).
        /// </summary>
        public int GetDefaultUnitId(int iSystemUnitId) => iSystemUnitId == 10402 ? Initializer.SiUnitId : Initializer.UsUnitId;

        protected override object DefaultValue(bool bIsSi)
        {
            var dDefault = bIsSi ? Initializer.RealDefaultSiValue : Initializer.RealDefaultUsValue;
            return dDefault.HasValue ? SysUnits.Convert(dDefault.Value, bIsSi ? Initializer.SiUnitId : Initializer.UsUnitId, Initializer.StoredUnitId) : (double?)null;
        }
    }
}
