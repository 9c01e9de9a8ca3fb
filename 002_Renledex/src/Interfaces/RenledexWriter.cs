/*
 * Extends BinaryWriter with generic Write overloads. A list or array of double, int or float is
 * written as an int count followed by each element, and any other element type throws. An
 * IRenledexWrite object is written as a presence flag followed by whatever its own WriteFile
 * emits. The references map is passed down to WriteFile so nested writes share one map, and a list
 * already in the map is written as its mapped int alone. The string, char[] and byte[] overrides
 * turn null into an empty value before calling the base writer.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Renledex.Interfaces
{
    public class RenledexWriter : BinaryWriter
    {
        /// <summary>
        /// As with any BinaryWriter built without leaveOpen, disposing this writer also closes fs.
        /// </summary>
        public RenledexWriter(Stream fs) : base(fs)
        { }

        public void Write<T>(ref List<T> data, ref Dictionary<object, int> references, bool checkReferences = true)
        {
            // The lookup uses reference identity, because List<T> does not override Equals.
            if (references.ContainsKey(data))
            {
                Write(references[data]);
                return;
            }
            int count = data.Count;
            // The reader learns how many elements follow from this count; a double list {1.5, 2.0}
            // gives 4 + 2×8 = 20 bytes.
            this.Write(count);
            if (typeof(T) == typeof(double))
            {
                for (int i = 0; i < count; i++)
                {
                    // The value must go through object, because generic code cannot cast T to
                    // double directly; the typeof check ensures the unboxing succeeds.
                    double value = (double)(object)data[i];
                    Write(value);
                }
            }
            else if (typeof(T) ==  typeof(int))
            {
                for (int i = 0; i < count; i++)
                {
                    int value = (int)(object)data[i];
                    Write(value);
                }
            }
            else if (typeof(T) == typeof(float))
            {
                for (int i = 0; i < count; i++)
                {
                    float value = (float)(object)data[i];
                    Write(value);
                }
            }
            else
            {
                // By this point the count is already in the stream.
                throw new Exception("Invalid type");
            }
        }
        /// <summary>
        /// Writes the same layout as the list overload, without consulting references.
        /// </summary>
        public void Write<T>(ref T[] data, ref Dictionary<object, int> references, bool checkReferences = true)
        {
            int count = data.Length;
            Write(count);
            if (typeof(T) == typeof(double))
            {
                for (int i = 0; i < count; i++)
                {
                    double value = (double)(object)data[i];
                    Write(value);
                }
            }
            else if (typeof(T) == typeof(int))
            {
                for (int i = 0; i < count; i++)
                {
                    int value = (int)(object)data[i];
                    Write(value);
                }
            }
            else if (typeof(T) == typeof(float))
            {
                for (int i = 0; i < count; i++)
                {
                    float value = (float)(object)data[i];
                    Write(value);
                }
            }
            else
            {
                throw new Exception("Invalid type");
            }
        }
        public void Write<T>(ref T data, ref Dictionary<object, int> references, bool checkReferences = true) where T : IRenledexWrite
        {
            // Held in a local so it can be passed by ref as RenledexWriter to WriteFile.
            var stream = (RenledexWriter)this;

            // Writes false for null, with nothing after it; for a value-type T the flag is always
            // true.
            bool hasReference = data != null;
            stream.Write(hasReference);
            if (hasReference)
            {
                data.WriteFile(ref stream, ref references, checkReferences);
            }
        }

        #region overrides
        public override void Write(bool value)
        {
            base.Write(value);
        }
        public override void Write(double value)
        {
            base.Write(value);
        }
        public override void Write(int value)
        {
            base.Write(value);
        }
        public override void Write(byte[] buffer)
        {
            if (buffer == null)
            {
                // A null buffer writes zero bytes.
                base.Write(new byte[0]);
                return;
            }
            base.Write(buffer);
        }
        public override void Write(char[] chars)
        {
            if (chars == null)
            {
                base.Write(new char[0]);
                return;
            }
            base.Write(chars);
        }
        public override void Write(string value)
        {
            if (value == null)
            {
                // Written as a single zero length-prefix byte, so it reads back as an empty
                // string.
                base.Write(string.Empty);
                return;
            }
            base.Write(value);
        }
        #endregion
    }

}
