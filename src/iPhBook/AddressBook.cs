/*
 * One contact row whose sort key is chosen per instance: CompareTo compares Furigana when namesort
 * is true, otherwise CorpFurigana, using culture-sensitive string comparison.
 */
using System;
using System.Drawing;

namespace iPhBook
{
    //連絡先一覧の一行
    public class AddressBook : IComparable<AddressBook>
    {
        public string FirstName = "";
        public string LastName = "";
        public string Furigana = "";
        public string CorpFurigana = "";
        public string Corpolation = "";
        public int Height;
        public int POIndex;
        public int TelType;
        public char IndexChar;
        public Bitmap PhotoImage;

        //よみがな(true)か会社名(false)で並べる
        public bool namesort;

        /// <summary>
        /// Only the flag's value is copied, so later changes to the caller's variable do not change
        /// this row's ordering.
        /// </summary>
        public AddressBook(ref bool sort)
        {
            namesort = sort;
        }

        public int CompareTo(AddressBook other)
        {
            return namesort ? string.Compare(Furigana, other.Furigana) : string.Compare(CorpFurigana, other.CorpFurigana);
        }
    }
}
