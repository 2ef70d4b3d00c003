/*
 * Holds one row of interface text as nine trimmed strings, one per language column, and reads them
 * back by position or by column name. The constructor sets the nine public fields, and Length, the
 * indexer, GetStringDataByIndex, GetStringData and ToString all read those same fields. Positions
 * 0 to 8 and the names "_English" to "_Korean" follow the same column order. An index or name
 * outside that set yields an empty string rather than an exception.
 */
namespace Google2u
{
    [System.Serializable]
    public class InterfaceNameDBRow : IGoogle2uRow
    {

        /// <summary>
        /// Field order matches the position order used by GetStringDataByIndex, so adding or moving
        /// a column means updating Length, both switches and ToString together.
        /// </summary>
        public string _English; // English
        public string _Translation; // Translation
        public string _Spanish; // Spanish
        public string _Chinese; // Chinese
        public string _German; // German
        public string _Brazilian; // Brazilian
        public string _French; // French
        public string _Russian; // Russian
        public string _Korean; // Korean

        // Parameterized Constructor
        public InterfaceNameDBRow(string __STRING_ID, string __English, string __Translation, string __Spanish, string __Chinese, string __German, string __Brazilian, string __French, string __Russian, string __Korean)
        {
            // Trim strips leading and trailing whitespace, so " Hola " is stored as "Hola". A null
            // argument throws NullReferenceException here, so every column needs a string, even an
            // empty one.
            _English = __English.Trim();
            _Translation = __Translation.Trim();
            _Spanish = __Spanish.Trim();
            _Chinese = __Chinese.Trim();
            _German = __German.Trim();
            _Brazilian = __Brazilian.Trim();
            _French = __French.Trim();
            _Russian = __Russian.Trim();
            _Korean = __Korean.Trim();
        }


        public int Length
        {
            get
            {
                // Must equal the number of index cases below: valid positions run from 0 to Length
                // - 1, that is 0 to 8.
                return 9;
            }
        }

        // [] operator.
        public string this[int i] => GetStringDataByIndex(i);

        // GetStringData by index.
        public string GetStringDataByIndex(int index)
        {
            // Starting from empty makes the default case return "" for any unmatched index, such
            // as -1 or 9.
            var returnValue = string.Empty;

            switch (index)
            {
                case 0:
                    // ToString on a string returns the same text. A field reassigned to null after
                    // construction would throw here, since the fields are public.
                    returnValue = _English.ToString();
                    break;

                case 1:
                    returnValue = _Translation.ToString();
                    break;

                case 2:
                    returnValue = _Spanish.ToString();
                    break;

                case 3:
                    returnValue = _Chinese.ToString();
                    break;

                case 4:
                    returnValue = _German.ToString();
                    break;

                case 5:
                    returnValue = _Brazilian.ToString();
                    break;

                case 6:
                    returnValue = _French.ToString();
                    break;

                case 7:
                    returnValue = _Russian.ToString();
                    break;

                case 8:
                    returnValue = _Korean.ToString();
                    break;

                default:
                    break;
            }

            return returnValue;
        }

        // GetStringData by col name.
        public string GetStringData(string colID)
        {
            var returnValue = string.Empty;

            // Matching is exact and case-sensitive and includes the underscore: "_Spanish" returns
            // the Spanish text, while "Spanish" or "_spanish" fall to the default and return "".
            switch (colID)
            {
                case "_English":
                    returnValue = _English.ToString();
                    break;

                case "_Translation":
                    returnValue = _Translation.ToString();
                    break;

                case "_Spanish":
                    returnValue = _Spanish.ToString();
                    break;

                case "_Chinese":
                    returnValue = _Chinese.ToString();
                    break;

                case "_German":
                    returnValue = _German.ToString();
                    break;

                case "_Brazilian":
                    returnValue = _Brazilian.ToString();
                    break;

                case "_French":
                    returnValue = _French.ToString();
                    break;

                case "_Russian":
                    returnValue = _Russian.ToString();
                    break;

                case "_Korean":
                    returnValue = _Korean.ToString();
                    break;

                default:
                    break;
            }

            return returnValue;
        }

        // ToString.
        public override string ToString()
        {
            var returnValue = string.Empty;
            // Each column is appended as "{name : value} ", so a row whose English text is "OK"
            // begins "{_English : OK} " and the whole result ends with a space.
            returnValue += "{_English : " + _English.ToString() + "} ";
            returnValue += "{_Translation : " + _Translation.ToString() + "} ";
            returnValue += "{_Spanish : " + _Spanish.ToString() + "} ";
            returnValue += "{_Chinese : " + _Chinese.ToString() + "} ";
            returnValue += "{_German : " + _German.ToString() + "} ";
            returnValue += "{_Brazilian : " + _Brazilian.ToString() + "} ";
            returnValue += "{_French : " + _French.ToString() + "} ";
            returnValue += "{_Russian : " + _Russian.ToString() + "} ";
            returnValue += "{_Korean : " + _Korean.ToString() + "} ";
            return returnValue;
        }
    }
}
