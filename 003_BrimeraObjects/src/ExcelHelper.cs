/*
 * Converts a 1-based column index into spreadsheet column letters through a fixed chain of
 * comparisons. Only indexes 1 to 52 are mapped, and any other input falls through to one fixed
 * result.
 */
namespace Brimera.Objects
{
    public static class ExcelHelper
    {
        /// <summary>
        /// The index is 1-based: 1 maps to "A", and 0 or any negative value is not matched by any
        /// case.
        /// </summary>
        public static string ColumnIndexToExcelColumn(int columnIndex)
        {
            // Indexes 1 to 26 give a single letter in alphabetical order. For example, 3 gives "C"
            // and 26 gives "Z".
            if (columnIndex == 1)
                return "A";
            if (columnIndex == 2)
                return "B";
            if (columnIndex == 3)
                return "C";
            if (columnIndex == 4)
                return "D";
            if (columnIndex == 5)
                return "E";
            if (columnIndex == 6)
                return "F";
            if (columnIndex == 7)
                return "G";
            if (columnIndex == 8)
                return "H";
            if (columnIndex == 9)
                return "I";
            if (columnIndex == 10)
                return "J";
            if (columnIndex == 11)
                return "K";
            if (columnIndex == 12)
                return "L";
            if (columnIndex == 13)
                return "M";
            if (columnIndex == 14)
                return "N";
            if (columnIndex == 15)
                return "O";
            if (columnIndex == 16)
                return "P";
            if (columnIndex == 17)
                return "Q";
            if (columnIndex == 18)
                return "R";
            if (columnIndex == 19)
                return "S";
            if (columnIndex == 20)
                return "T";
            if (columnIndex == 21)
                return "U";
            if (columnIndex == 22)
                return "V";
            if (columnIndex == 23)
                return "W";
            if (columnIndex == 24)
                return "X";
            if (columnIndex == 25)
                return "Y";
            if (columnIndex == 26)
                return "Z";
            // Indexes 27 to 52 give "A" followed by the letter for (index − 26). For example, 30 −
            // 26 = 4, which is "D", so 30 gives "AD"; 52 − 26 = 26, which is "Z", so 52 gives
            // "AZ".
            if (columnIndex == 27)
                return "AA";
            if (columnIndex == 28)
                return "AB";
            if (columnIndex == 29)
                return "AC";
            if (columnIndex == 30)
                return "AD";
            if (columnIndex == 31)
                return "AE";
            if (columnIndex == 32)
                return "AF";
            if (columnIndex == 33)
                return "AG";
            if (columnIndex == 34)
                return "AH";
            if (columnIndex == 35)
                return "AI";
            if (columnIndex == 36)
                return "AJ";
            if (columnIndex == 37)
                return "AK";
            if (columnIndex == 38)
                return "AL";
            if (columnIndex == 39)
                return "AM";
            if (columnIndex == 40)
                return "AN";
            if (columnIndex == 41)
                return "AO";
            if (columnIndex == 42)
                return "AP";
            if (columnIndex == 43)
                return "AQ";
            if (columnIndex == 44)
                return "AR";
            if (columnIndex == 45)
                return "AS";
            if (columnIndex == 46)
                return "AT";
            if (columnIndex == 47)
                return "AU";
            if (columnIndex == 48)
                return "AV";
            if (columnIndex == 49)
                return "AW";
            if (columnIndex == 50)
                return "AX";
            if (columnIndex == 51)
                return "AY";
            if (columnIndex == 52)
                return "AZ";

            // Every index outside 1 to 52, such as 0, −1 or 53, reaches this line and returns
            // "ZZ".
            return "ZZ";
        }
    }
}
