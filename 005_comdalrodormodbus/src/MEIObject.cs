/*
 * Holds one MEI object as an id, a length and a value array, and merges two id-keyed maps of such
 * objects. The constructor stores its arguments as given and does not check that the length
 * matches the array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.dalrodor.modbus
{
    /// <summary>
    /// MEI object which contains Object ID, object length and object value
    /// </summary>
    public class MEIObject
    {
        private byte byteObjectId;
        private int iObjectLength;
        private byte[] byteArrObjectValue;

        public MEIObject(byte byteObjectId, int iObjectLength, byte[] byteArrObjectValue)
        {
            this.byteObjectId = byteObjectId;
            this.iObjectLength = iObjectLength;
            this.byteArrObjectValue = byteArrObjectValue;
        }
        public byte GetObjectId()
        {
            return byteObjectId;
        }
        public int GetObjectLength()
        {
            return iObjectLength;
        }
        public byte[] GetObjectValue()
        {
            return byteArrObjectValue;
        }

        /// <summary>
        /// Merges into the main map and returns it. When main is null, the second map itself is
        /// returned. Otherwise entries already in main win and only missing ids are added, in
        /// ascending key order. Example: main {1:A} and second {1:B, 2:C} gives main {1:A, 2:C}.
        /// Main is changed in place.
        /// </summary>
        public static IDictionary<byte, MEIObject> GetUnionOfMEIObjectList(IDictionary<byte, MEIObject> iobjDictionaryMEIObjectMain, IDictionary<byte, MEIObject> iobjDictionaryMEIObjectSecond)
        {
            if (iobjDictionaryMEIObjectMain == null)
            {
                iobjDictionaryMEIObjectMain = iobjDictionaryMEIObjectSecond;
            }
            else
            {
                SortedDictionary<byte, MEIObject> objMEIObjectSecond = new SortedDictionary<byte, MEIObject>(iobjDictionaryMEIObjectSecond);
                SortedDictionary<byte, MEIObject>.ValueCollection objDictValueCollection = objMEIObjectSecond.Values;
                MEIObject[] arrMEIOject = objDictValueCollection.ToArray();
                for (int iCounter = 0; iCounter < arrMEIOject.Length; iCounter++)
                {
                    // The id is read from the object rather than from the second map's key, so
                    // lookup and insert both use the object's own id.
                    byte bId = arrMEIOject[iCounter].GetObjectId();
                    MEIObject objPrepareMEIObject = null;

                    iobjDictionaryMEIObjectMain.TryGetValue(bId, out objPrepareMEIObject);
                    if (objPrepareMEIObject == null)
                    {
                        iobjDictionaryMEIObjectMain.Add(bId, arrMEIOject[iCounter]);
                    }
                }
            }

            return iobjDictionaryMEIObjectMain;
        }

    }
}
