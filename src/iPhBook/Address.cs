/*
 * Holds one entry's phone number, label, address text and sizes; sorting orders entries by
 * TelType, smallest first.
 */
using System;

namespace iPhBook
{
    //情報画面の一項目
    public class Address : IComparable<Address>
    {
        public string TelNo = "";
        public string Label = "";
        public string AddrString = "";
        public int TelType;
        public int Height;

        public int CompareTo(Address other)
        {
            return TelType.CompareTo(other.TelType);
        }
    }
}
