/*
 * Builds an ESC/POS command string for a receipt printer in a StringBuilder through chainable
 * methods, and ToString returns the result. Text methods pass their input through
 * ReplaceSpecialChars, which formats it and maps some accented letters to plain ASCII. The style
 * methods append a print-mode code and set CharCountPerLine, which WriteLine and the ruled-line
 * methods then use to truncate or fill a line. SetCPL chooses the column counts and line spacing
 * for a paper width, so it should run before any style method. ReverseAllContent rewrites the
 * whole buffer so that the lines print in reverse order inside a reverse block.
 */
using System;
using System.Text;

namespace JalvoVan.Droid
{
    public class EscPos
    {
        #region const

        /// <summary>
        /// START_REVERSE_BLOCK and STOP_REVERSE_BLOCK wrap the rebuilt content in
        /// ReverseAllContent.
        /// </summary>
        public const string START_REVERSE_BLOCK = "\u001b{" + "\u0001";
        public static readonly string STOP_REVERSE_BLOCK = "\u001b{" + '\0';

        public const string SWITCH_TO_SLIP_MODE = "\u001B@\u001Bc40\u001Bc1\u0004\u001Bc0\u0004"; //code to switch to slip
        public const string EJECT_AND_SWITCH_TO_RECEIPT_MODE = "\u000C"; // code to switch back to receipt

        /// <summary>
        /// ReverseAllContent removes every copy of this code from the existing buffer and writes a
        /// single one at the start of the new buffer.
        /// </summary>
        public static readonly string INIT = "\u001b" + '@';
        public static readonly string ENABLEINVERSEUPDOWN = "\u001b" + '{' + '\x01';
        public static readonly string PRINT_FF1_FULLCUT = "\u001B" + "d" + "\u0001" + "\u001D" + "V" + '\0';
        public const string PRINT_FF1_PARTIALCUT = ""; // partial cut doesnt exist anymore
        public const string CRLF = "\n";


        //O: print logo saved in printer whose key code= 1
        public static readonly string PRINT_LOGO_1_NORMAL = "\u001C" + "p" + "\x01" + '\0';
		//O: print logo saved in printer whose key code= 2
        public static readonly string PRINT_LOGO_2_NORMAL = "\u001C" + "p" + "\x02" + '\0';
		//O: print logo saved in printer whose key code= 3
        public static readonly string PRINT_LOGO_3_NORMAL = "\u001C" + "p" + "\x03" + '\0';

        public static readonly string ALIGNMENT_CENTER = "\u001Ba"+'\x01';
        public static readonly string ALIGNMENT_RIGHT=  "\u001Ba"+'\x02';
        public static readonly string ALIGNMENT_LEFT = "\u001Ba"+'\x0';

        public static readonly string White_Black_Reverse_On = "\u001DB" + '\x1'; //set white/black reverse mode
        public static readonly string White_Black_Reverse_Off = "\u001DB" + '\x0';//set normal print mode

        public const string LINE_SPACING_MINI = "\u001B0";
        public const string LINE_SPACING_DEFAULT = "\u001B2";
        public const string LINE_SPACING_HIGH_80 = "\u001B3" + "P";// 80 n
        public const string LINE_SPACING_HIGH_162 = "\u001B3" + "¢";// 162 n -> ¢




        public const string UNDERLINE_0 = "\u001B-\0";
        public const string UNDERLINE_1 = "\u001B-1";
        public const string UNDERLINE_2 = "\u001B-2";




        public static readonly string REGULAR = "\u001B!" + '\0';
        public static readonly string REGULARFONTB = "\u001B!" + '\x01';
        public static readonly string DOUBLE_HIGH = "\u001B!" + '\x10';
        public static readonly string DOUBLE_WIDE = "\u001B!" + ' ';
        public static readonly string REGULARPLUS_HIGHANDWIDE = "\u001B!" + '\x11';
        public static readonly string DOUBLE_HIGHANDWIDE = "\u001B!" + '0';
        public const string ITALIC_ON = "\u001B4\0";
        public const string ITALIC_OFF = "\u001B4\x01";
        public const string BOLD_ON = "\u001BE\x01";
        public const string BOLD_OFF= "\u001BE\0";

        public static readonly string STRIKE_ON = "\x1b(-\x03\0" + '\x01' + '2' + '1';

        public static readonly string STRIKE_OFF = "\x1b(-\x03\0" + '\x01' + '2' + '0';

        public static readonly string BARCODE_HEIGHT_200 = "\x1d" + 'h' + '\xc8';
        public static readonly string BARCODE_HEIGHT_162 = "\x1d" + 'h' + '\xa2';
        public static readonly string BARCODE_HEIGHT_80 = "\x1d" + 'h' + 'P';
        public static readonly string BARCODE_HEIGHT_50 = "\x1d" + 'h' + '2';
        public static readonly string BARCODE_HEIGHT_32 = "\x1d" + 'h' + ' ';
        public static readonly string BARCODE_HEIGHT_16 = "\x1d" + 'h' + '\x10';
        public static readonly string BARCODE_WIDTH_05 = "\x1d" + 'w' + '\x05';
        public static readonly string BARCODE_WIDTH_03 = "\x1d" + 'w' + '\x03';
        public static readonly string BARCODE_WIDTH_01 = "\x1d" + 'w' + '\x01';
        public static readonly string BARCODE_WIDTH_02 = "\x1d" + 'w' + '\x02';
        public static readonly string BARCODE_WIDTH_04 = "\x1d" + 'w' + '\x04';

        public static readonly string PRINT_CODECODABAR2_BARCODE = "\x1d" + 'k' + 'G'; //taille 12 ascii
        public static readonly string PRINT_CODE128_BARCODE = "\x1d" + 'k' + 'I'; //type 9             // + {B pour mode B ascii
        public static readonly string PRINT_CODE93_BARCODE = "\x1d" + 'k' + 'H'; //type 7
        public static readonly string PRINT_CODE39_BARCODE = "\x1d" + 'k' + '\x4';
        public static readonly string PRINT_EAN13_BARCODE = "\x1d" + 'k' + '\x2'; //type3 taille 13 ascii


        public static readonly string CHAR_FONT_A = "\u001BM"+'\x00';
        public static readonly string CHAR_FONT_B = "\u001BM"+'\x01';

        static readonly string CPIMode0 = "\x1bÁ" + '\0';
        static readonly string CPIMode1 = "\x1bÁ" + '\x01';
        static readonly string CPIMode2 = "\x1bÁ" + '\x02';

        /// <summary>
        /// The number of column of the printer head
        /// </summary>
        public const int S_DoubleWidthMaxCharCountPerLine = 21;
        /// <summary>
        /// Column counts for the default 42-column profile. SetCPL copies them into the matching
        /// instance properties.
        /// </summary>
        public const int S_NormalMaxCharCountPerLine = 42;
        public const int S_NormalPlusMaxCharCountPerLine = 28;
        public const int S_NormalMinusMaxCharCountPerLine = 52;

        /// <summary>
        /// Only CrLf, WriteLine, FeedAndPartialCut and the ruled-line methods increase this count.
        /// Newlines inside text passed to Write or WriteRawText are not counted.
        /// </summary>
        public int LineCount { get; private set; }

        /// <summary>
        /// Uses the 42-column profile.
        /// </summary>
        public EscPos() : this(S_NormalMaxCharCountPerLine) { }

        /// <summary>
        /// These two fields are initialised before the constructor body runs, and SetCPL then
        /// assigns them again for the chosen profile.
        /// </summary>
        public string LineSpacingHigh = LINE_SPACING_HIGH_80;
        public string LineSpacingDefault = LINE_SPACING_DEFAULT;
        #endregion
        #region vars
        private StringBuilder sb = new StringBuilder();
        #endregion

        #region ctor
        public EscPos(int normalCharCountPerLine)
        {
            SetCPL(normalCharCountPerLine);
        }

        /// <summary>
        /// Values 42 and any unrecognised value give the same profile: 42 normal, 21 double width,
        /// 28 normal plus and 52 normal minus, with the 80 high line spacing. Both 40 and 33 give
        /// 33 normal and normal-minus columns and use default spacing for high text too. They
        /// differ only in the double-width and normal-plus counts, 20 against 19. This also resets
        /// CharCountPerLine, so a style chosen before the call is lost.
        /// </summary>
        public void SetCPL(int normalCharCountPerLine)
        {
            if (normalCharCountPerLine == S_NormalMaxCharCountPerLine)
            {
                CharCountPerLine = S_NormalMaxCharCountPerLine;
                NormalMaxCharCountPerLine = S_NormalMaxCharCountPerLine;
                DoubleWidthMaxCharCountPerLine = S_DoubleWidthMaxCharCountPerLine;
                NormalPlusMaxCharCountPerLine =S_NormalPlusMaxCharCountPerLine;
                NormalMinusMaxCharCountPerLine =S_NormalMinusMaxCharCountPerLine;
                LineSpacingDefault = LINE_SPACING_DEFAULT;
                LineSpacingHigh = LINE_SPACING_HIGH_80;
            }
            else if (normalCharCountPerLine == 40)
            {
                CharCountPerLine = 33;
                NormalMaxCharCountPerLine = 33;
                DoubleWidthMaxCharCountPerLine = 20;
                NormalPlusMaxCharCountPerLine = 20;
                NormalMinusMaxCharCountPerLine = 33;
                LineSpacingDefault = LINE_SPACING_DEFAULT;
                LineSpacingHigh = LINE_SPACING_DEFAULT;
            }
            else if (normalCharCountPerLine == 33)
            {
                CharCountPerLine = 33;
                NormalMaxCharCountPerLine = 33;
                DoubleWidthMaxCharCountPerLine = 19;
                NormalPlusMaxCharCountPerLine = 19;
                NormalMinusMaxCharCountPerLine = 33;
                LineSpacingDefault = LINE_SPACING_DEFAULT;
                LineSpacingHigh = LINE_SPACING_DEFAULT;
            }
            else
            {
                CharCountPerLine = S_NormalMaxCharCountPerLine;
                NormalMaxCharCountPerLine = S_NormalMaxCharCountPerLine;
                DoubleWidthMaxCharCountPerLine = S_DoubleWidthMaxCharCountPerLine;
                NormalPlusMaxCharCountPerLine = S_NormalPlusMaxCharCountPerLine;
                NormalMinusMaxCharCountPerLine = S_NormalMinusMaxCharCountPerLine;
                LineSpacingDefault = LINE_SPACING_DEFAULT;
                LineSpacingHigh = LINE_SPACING_HIGH_80;
            }
        }

        #endregion

        #region properties

        public int CharCountPerLine { get; set; }
        public int DoubleWidthMaxCharCountPerLine { get; set; }
        public int NormalMaxCharCountPerLine { get; set; }
        public int NormalPlusMaxCharCountPerLine { get; set; }
        public int NormalMinusMaxCharCountPerLine { get; set; }

        #endregion
        #region public funcs

        public EscPos CrLf()
        {
            sb.Append(CRLF);
            LineCount++;
            return this;
        }

        /// <summary>
        /// Appends a center-align code, the QR setup commands, the data and the print command, then
        /// a left-align code. It returns void, so it cannot sit inside a chain. The byte arrays are
        /// turned into text with ISO-8859-1, which maps each byte 0 to 255 to the character with
        /// the same code.
        /// </summary>
        public void PrintQRCode(string data)
        {
            var CHAR_ESC = System.Convert.ToString('\u001b');

            var CHAR_GS = System.Convert.ToString('\u001d');

        

            string strCenter = CHAR_ESC + "a" + '\x01';
            string strLeft = CHAR_ESC + "a" + '\x0';

            string strBoldOn = CHAR_ESC + "E" + '\x01';
            string strBoldOff = CHAR_ESC + "E" + '\x0';

            string strCutFull = CHAR_ESC + "d" + '\x01' + CHAR_GS + "V" + "B";

            string strInit = CHAR_ESC + "@";

            //********
            //ESC/POS cash register mode
            //********
            var res = "";
            var VendorData = data;

            res += strCenter;


            var enc = Encoding.GetEncoding("iso-8859-1");
            // The stored length is the data length plus the three bytes that follow pH in storeQR,
            // split into a low and a high byte. For example, 300 characters give 303, so pL is 47
            // and pH is 1. The length counts characters, so it matches the byte count only if each
            // character is sent as one byte.
            int storeLen = VendorData.Length + 3;
            var store_pL = (byte)(storeLen % 256);
            var store_pH = (byte)(storeLen / 256);

            //QR Code: Select the model
            //Hex     1D   28   6B   04   00   31   41 n1(x32) n2(x00) - size of model
            byte[] modelQR = { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41, 0x32, 0x00 };

            //QR Code: Set the size of module
            //Hex      1D   28   6B   03   00   31   43   n(size of dot x08
            //n depends on the printer
            byte[] sizeQR = { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43, 0x08 };

            // Hex      1D   28   6B   03   00   31   45   n(correction level latter L xA1 M xA2 Q x9A H xB2 x48)
            byte[] errorQR = { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x45, 0x30 };
            //QR Code: Store the data in the symbol storage area
            // Hex      1D   28   6B   pL   pH   31   50   30   d1...dk
            //1D          28          6B           pL          pH  cn(49->80) fn(80->80) m d1…dk
            res += enc.GetString(modelQR);
            res += enc.GetString(sizeQR);
            res += enc.GetString(errorQR);

            byte[] storeQR = { 0x1d, 0x28, 0x6b, store_pL, store_pH, 0x31, 0x50, 0x30 };
            res += enc.GetString(storeQR);
            res += VendorData;

            //QR Code: Print the symbol data in the symbol storage area
            //Hex      1D   28   6B   03   00   31   51   m
            byte[] printQR = { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x51, 0x30 };
            res += enc.GetString(printQR);
            

            res += strLeft;

            sb.Append(res);
        }

        /// <summary>
        /// The length prefix is a single character whose code equals barcode.Length.
        /// </summary>
        public EscPos WriteCode93Barcode(string barcode)
        {
            sb.Append(BARCODE_HEIGHT_80)
            .Append(BARCODE_WIDTH_02)
            .Append(PRINT_CODE93_BARCODE)
            .Append((char)(barcode.Length))
            .Append(barcode);
            return this;
        }

        /// <summary>
        /// The length prefix adds 2 for the "{B" prefix that is sent before the data, so "ABC"
        /// sends a length character with code 5.
        /// </summary>
        public EscPos WriteCode128Barcode(string barcode)
        {

            var barcodeTmp = barcode;

            sb.Append(BARCODE_HEIGHT_80)
            .Append(BARCODE_WIDTH_02)
            .Append(PRINT_CODE128_BARCODE)
            .Append((char)(barcodeTmp.Length + 2))
            .Append("{B") // code to print on B
            .Append(barcodeTmp);

            return this;
        }

        /// <summary>
        /// Unlike the Code 93 and Code 128 methods, this one ends the data with a NUL character and
        /// sends no length prefix.
        /// </summary>
        public EscPos WriteCode39Barcode(string barcode)
        {

            sb.Append(BARCODE_HEIGHT_80)
            .Append(BARCODE_WIDTH_03)
            .Append(PRINT_CODE39_BARCODE)
            .Append(barcode)
            .Append('\0');
            return this;
        }

        /// <summary>
        /// The height and width codes are appended first, in that order, and then the command. Only
        /// the first 12 characters of barcode are sent, followed by NUL. Substring throws
        /// ArgumentOutOfRangeException when barcode has fewer than 12 characters.
        /// </summary>
        public EscPos WriteEan13Barcode(string barcode, string witdh, string height)
        {
            sb.Append(height)
            .Append(witdh)
            .Append(PRINT_EAN13_BARCODE)
            .Append(barcode.Substring(0,12))
            .Append('\0');
            return this;

        }

        /// <summary>
        /// Uses width 03 and height 162.
        /// </summary>
        public EscPos WriteEan13Barcode(string barcode)
        {
            WriteEan13Barcode(barcode, BARCODE_WIDTH_03, BARCODE_HEIGHT_162);
            return this;
        }
        /// <summary>
        /// NVLogo1, NVLogo2 and NVLogo3 each append the logo code with the matching key and change
        /// no state.
        /// </summary>
        public EscPos NVLogo1()
        {
            sb.Append(PRINT_LOGO_1_NORMAL);
            return this;
        }
        public EscPos NVLogo2()
        {
            sb.Append(PRINT_LOGO_2_NORMAL);
            return this;
        }
        public EscPos NVLogo3()
        {
            sb.Append(PRINT_LOGO_3_NORMAL);
            return this;
        }

        public EscPos StrikeOn()
        {

            return this;
        }

        public EscPos StrikeOff()
        {

            return this;
        }

        public EscPos WhiteBlackReverseOn()
        {
            sb.Append(White_Black_Reverse_On);
            return this;
        }

        public EscPos WhiteBlackReverseOff()
        {
            sb.Append(White_Black_Reverse_Off);
            return this;

        }


        /// <summary>
        /// SetDefaultLineSpacing and SetHighLineSpacing use the profile fields, so with the 40- and
        /// 33-column profiles both send the default spacing.
        /// </summary>
        public EscPos SetDefaultLineSpacing()
        {
            sb.Append(LineSpacingDefault);
            return this;
        }
        public EscPos SetHighLineSpacing()
        {
            sb.Append(LineSpacingHigh);
            return this;
        }


        public EscPos Underline1()
        {
            sb.Append(UNDERLINE_1);
            return this;
        }



        public EscPos Underline2()
        {
            sb.Append(UNDERLINE_2);
            return this;
        }
        public EscPos UnderlineOff()
        {
            sb.Append(UNDERLINE_0);
            return this;
        }


        /// <summary>
        /// Switches back to regular mode with the profile's default spacing and restores the normal
        /// column count for later WriteLine and ruled-line calls.
        /// </summary>
        public EscPos Normal()
        {
            sb.Append(REGULAR + LineSpacingDefault);
            CharCountPerLine = NormalMaxCharCountPerLine; 

            return this;
        }
        /// <summary>
        /// CharCountPerLine is set after the text has been appended, so the text written here is
        /// never truncated. The new width applies only to later WriteLine and ruled-line calls.
        /// </summary>
        public EscPos Normal(string stringFormat, params object[] args)
        {
            sb.Append($"{REGULAR + LineSpacingDefault}{ReplaceSpecialChars(stringFormat, args)}");
            CharCountPerLine = NormalMaxCharCountPerLine;

            return this;
        }
        public EscPos DoubleWidth(string stringFormat, params object[] args)
        {
            sb.Append($"{DOUBLE_WIDE}{ReplaceSpecialChars(stringFormat, args)}");
            CharCountPerLine = DoubleWidthMaxCharCountPerLine;
            return this;
        }

        /// <summary>
        /// Keeps the normal column count, because only the height is doubled.
        /// </summary>
        public EscPos DoubleHeigth(string stringFormat, params object[] args)
        {
            sb.Append($"{DOUBLE_HIGH + LineSpacingHigh}{ReplaceSpecialChars(stringFormat, args)}");
            CharCountPerLine = NormalMaxCharCountPerLine; 
            return this;
        }

        public EscPos DoubleWidthHeigth()
        {
            sb.Append($"{DOUBLE_HIGHANDWIDE + LineSpacingHigh}");
            CharCountPerLine = DoubleWidthMaxCharCountPerLine;
            return this;
        }

        /// <summary>
        /// Text longer than the double-width column count falls back to the normal-plus mode so
        /// that more of it fits. For example, with the 42 profile a 25-character text exceeds 21
        /// and gets REGULARPLUS_HIGHANDWIDE. The column count is set to the double-width value in
        /// both cases.
        /// </summary>
        public EscPos DoubleWidthHeigth(string stringFormat, params object[] args)
        {
            string TextTruncated = ReplaceSpecialChars(stringFormat, args);
            if (TextTruncated.Length > DoubleWidthMaxCharCountPerLine)
            {
                sb.Append($"{REGULARPLUS_HIGHANDWIDE + LineSpacingHigh}{TextTruncated}");
            }
            else
            {
                sb.Append($"{DOUBLE_HIGHANDWIDE + LineSpacingHigh}{TextTruncated}");
            }

            CharCountPerLine = DoubleWidthMaxCharCountPerLine;
            return this;
        }

        /// <summary>
        /// NormalPlus and NormalMinus set the matching column count. Normal plus uses the high line
        /// spacing and normal minus uses font B with the default spacing.
        /// </summary>
        public EscPos NormalPlus()
        {

            sb.Append(REGULARPLUS_HIGHANDWIDE + LineSpacingHigh);
            CharCountPerLine = NormalPlusMaxCharCountPerLine;
            return this;
        }
        public EscPos NormalPlus(string stringFormat, params object[] args)
        {
            sb.Append($"{REGULARPLUS_HIGHANDWIDE + LineSpacingHigh}{ReplaceSpecialChars(stringFormat, args)}");
            CharCountPerLine = NormalPlusMaxCharCountPerLine;
            return this;
        }

        public EscPos NormalMinus()
        {
            sb.Append(REGULARFONTB + LineSpacingDefault);
            CharCountPerLine = NormalMinusMaxCharCountPerLine;
            return this;
        }
        public EscPos NormalMinus(string stringFormat, params object[] args)
        {
            sb.Append($"{REGULARFONTB + LineSpacingDefault}{ReplaceSpecialChars(stringFormat, args)}");
            CharCountPerLine = NormalMinusMaxCharCountPerLine;
            return this;
        }

        public EscPos BoldOn()
        {
            sb.Append(BOLD_ON);
            return this;
        }

        public EscPos BoldOff()
        {
            sb.Append(BOLD_OFF);
            return this;
        }

        public EscPos Center()
        {
            sb.Append(ALIGNMENT_CENTER);
            return this;
        }

        public EscPos Left()
        {
            sb.Append(ALIGNMENT_LEFT);
            return this;
        }

        public EscPos Right()
        {
            sb.Append(ALIGNMENT_RIGHT);
            return this;
        }
        public EscPos Center(string stringFormat, params object[] args)
        {

            sb.Append($"{ALIGNMENT_CENTER}{ReplaceSpecialChars(stringFormat, args)}");
            return this;
        }

        /// <summary>
        /// PadLeft never shortens its input, so text longer than totalWidth is appended whole. The
        /// same holds for PadRight in Left.
        /// </summary>
        public EscPos Right(int totalWidth, string stringFormat, params object[] args)
        {
            sb.Append($"{ALIGNMENT_RIGHT}{ReplaceSpecialChars(stringFormat, args).PadLeft(totalWidth, ' ')}");
            return this;
        }

        public EscPos Left(int totalWidth, string stringFormat, params object[] args)
        {
            sb.Append($"{ALIGNMENT_LEFT}{ReplaceSpecialChars(stringFormat, args).PadRight(totalWidth, ' ')}");
            return this;
        }

        /// <summary>
        /// Null or empty input appends nothing. ReplaceSpecialChars also returns empty for such
        /// input, so WriteWithReplaceSpecialChars has the same effect.
        /// </summary>
        public EscPos Write(string stringFormat, params object[] args)
        {
            if (!string.IsNullOrEmpty(stringFormat))
            {
                sb.Append(ReplaceSpecialChars(stringFormat, args));
            }
            return this;
        }

        public EscPos WriteWithReplaceSpecialChars(string stringFormat, params object[] args)
        {
            sb.Append(ReplaceSpecialChars(stringFormat, args));
            return this;
        }

        /// <summary>
        /// With no args, string.Format is skipped, so braces in literal text pass through
        /// unchanged. With args, a malformed placeholder makes string.Format throw FormatException.
        /// Only the listed accented letters and € are mapped, for example "fête à 5€" becomes "fete
        /// a 5E". Every other non-ASCII character is left as it is.
        /// </summary>
        public static string ReplaceSpecialChars(string stringFormat, params object[] args)
        {
            if (string.IsNullOrEmpty(stringFormat))
                return string.Empty;

            if (args == null || args.Length == 0)
            {
                return stringFormat.Replace("û", "u").
                Replace("é", "e").
                Replace("É", "E").
                Replace("ù", "u").
                Replace("ô", "o").
                Replace("è", "e").
                Replace("ê", "e").
                Replace("€", "E").
                Replace("à", "a");
            }

            return string.Format(stringFormat, args).Replace("û", "u").
                Replace("é", "e").
                Replace("É", "E").
                Replace("ù", "u").
                Replace("ô", "o").
                Replace("è", "e").
                Replace("ê", "e").
                Replace("€", "E").
                Replace("à", "a");
        }

        /// <summary>
        /// Cuts the formatted text to the current CharCountPerLine before adding the newline. For
        /// example, after DoubleWidth with the 42 profile, a 30-character text keeps its first 21
        /// characters.
        /// </summary>
        public EscPos WriteLine(string stringFormat, params object[] args)
        {
            string formattedString = ReplaceSpecialChars(stringFormat, args);
            if (formattedString.Length > CharCountPerLine)
            {
                formattedString = formattedString.Substring(0, CharCountPerLine);
            }
            sb.Append(formattedString).Append(CRLF);
            LineCount++;
            return this;
        }

        /// <summary>
        /// Cut followed by PadRight always yields exactly totalWidth characters: with a width of 5,
        /// "abcdefg" becomes "abcde" and "ab" becomes "ab" followed by three spaces.
        /// </summary>
        public EscPos WritePadRight(int totalWidth, string stringFormat, params object[] args)
        {
            sb.Append($"{Cut(totalWidth, ReplaceSpecialChars(stringFormat, args)).PadRight(totalWidth, ' ')}");
            return this;
        }

        /// <summary>
        /// Only decimal, double and int are right-aligned by padding on the left. Every other type,
        /// including null, is left-aligned.
        /// </summary>
        public EscPos WritePadByDataType(int totalWidth, string valueString, Type type)
        {
            if (type == typeof(decimal) || type == typeof(double) || type == typeof(int))
            {
                WritePadLeft(totalWidth, valueString);
            }
            else
            {
                WritePadRight(totalWidth, valueString);
            }
            return this;
        }

        /// <summary>
        /// Splits totalSize into a name column and a value column around the separator, giving the
        /// excess of an overlong string to that string's side. The right string is checked first,
        /// and when it is too long the left length is not considered. For example, with totalSize
        /// 42 and ": " the defaults are 19 and 21. A 25-character value leaves 15 for the name,
        /// since 15+2+25 = 42. A 25-character name with a 5-character value gives 25 and 15. An odd
        /// totalSize loses one column: 43 gives 19 and 21.
        /// </summary>
        public EscPos WriteNameValueIntoSize(string leftString, string rightString, string separator, int totalSize, Type typeOfLeftString, Type typeOfRightString)
        {
            //valeur par défaut
            int max_name = totalSize / 2 - (separator ?? string.Empty).Length;
            int max_value = totalSize / 2;

            if (rightString.Length > max_value)
            {
                int delta_value = rightString.Length - max_value;
                int future_name = max_name - delta_value;
                // Keeps at least 4 columns for the name. With totalSize 42, ": " and a
                // 40-character value, future_name is 0, so the name gets 4 and the value 36, and
                // the value is then cut to 36 characters.
                if (future_name < 4)
                {
                    max_name = 4;
                    max_value = totalSize - 4 - separator.Length;
                }
                else
                {
                    max_name = future_name;
                    max_value = rightString.Length;
                }
            }

            else if (leftString.Length > max_name)
            {
                int delta_name = leftString.Length - max_name;
                int future_value = max_value - delta_name;
                // When taking the name's excess would squeeze the value below its own length, the
                // value keeps its length and the name gets the rest. For example, a 30-character
                // name and an 18-character value with 42 and ": " give 22 and 18.
                if (future_value < rightString.Length)
                {
                    max_value = rightString.Length;
                    max_name = totalSize - rightString.Length - separator.Length;
                }
                else
                {
                    max_value = future_value;
                    max_name = leftString.Length;
                }
            }

            WritePadByDataType(max_name, leftString, typeOfLeftString);
            Write(separator);
            WritePadByDataType(max_value, rightString, typeOfRightString);

            return this;
        }

        /// <summary>
        /// Chooses alignment from the runtime type of value. A boxed decimal, double or int is
        /// right-aligned, and null or any other type is left-aligned.
        /// </summary>
        public EscPos WritePadByValue(int totalWidth, string valueString, object value)
        {
            if (value is decimal || value is double || value is int)
            {
                WritePadLeft(totalWidth, valueString);
            }
            else
            {
                WritePadRight(totalWidth, valueString);
            }
            return this;
        }

        public EscPos WritePadLeft(int totalWidth, string stringFormat, params object[] args)
        {
            WritePadLeftCustom(totalWidth, ' ', stringFormat, args);
            return this;
        }

        /// <summary>
        /// Cuts the text to totalWidth, then pads it on the left with paddingChar, so the result is
        /// always exactly totalWidth characters.
        /// </summary>
        public EscPos WritePadLeftCustom(int totalWidth, char paddingChar, string stringFormat, params object[] args)
        {
            sb.Append($"{Cut(totalWidth, ReplaceSpecialChars(stringFormat, args)).PadLeft(totalWidth, paddingChar)}");
            return this;
        }

        /// <summary>
        /// Splits the buffer on "\n" and counts the leading and trailing empty lines. It then
        /// writes into a new builder: init, the reverse-block start, the leading blank lines, and
        /// the lines between them from last to first, each followed by a newline. It ends with
        /// trailing blanks, the block stop, three feeds and the cut code. For example, "\nA\nB\n"
        /// splits into "", "A", "B", "", so it yields one blank line and then B and A. Escape codes
        /// stay inside the line they were written in.
        /// </summary>
        public EscPos ReverseAllContent()
        {
            string allContent = sb.ToString();
            allContent = allContent.Replace(INIT, string.Empty);
            if (allContent.EndsWith(PRINT_FF1_PARTIALCUT))
            {
                allContent = allContent.Substring(0, allContent.Length - PRINT_FF1_PARTIALCUT.Length);
            }


            string[] lines = allContent.Split(new string[] { CRLF }, StringSplitOptions.None/*Don't remove empty entries*/); ;
            int nbLineAll = lines.Length;
            int nbLineToRemoveFromStart = 0;
            int nbLineToRemoveFromEnd;


            for (int i = 0; i < nbLineAll; i++)
            {
                if (!string.IsNullOrEmpty(lines[i]))
                    break;
                nbLineToRemoveFromStart++;
            }
            nbLineToRemoveFromEnd = 0;


            for (int i = (nbLineAll - 1); i >= 0; i--)
            {
                if (!string.IsNullOrEmpty(lines[i]))
                    break;
                nbLineToRemoveFromEnd++;
            }

            EscPos subbuilder = new EscPos();
            subbuilder.Init();
            subbuilder.StartReverseBlock();
            for (int toStart = 0; toStart < nbLineToRemoveFromStart; toStart++)
            {
                subbuilder.CrLf();
            }
            for (int toEnd = (nbLineAll - nbLineToRemoveFromEnd); toEnd > nbLineToRemoveFromStart; toEnd--)
            {
                string lineReverse = lines[toEnd - 1];
                if (PRINT_FF1_PARTIALCUT.Length > 0 && lineReverse.Contains(PRINT_FF1_PARTIALCUT))
                {
                    subbuilder.CrLf();
                    subbuilder.CrLf();
                    subbuilder.CrLf();
                }
                subbuilder
                    .WriteRawText(lines[toEnd - 1])
                    .CrLf();
            }
            // Starting at 1 writes one fewer blank line than were counted. A buffer ending in "\n"
            // always splits into an empty last element, and this step drops that element.
            for (int toEnd = 1; toEnd < nbLineToRemoveFromEnd; toEnd++)
            {
                subbuilder.CrLf();
            }
            subbuilder.StopReverseBlock();
            subbuilder.CrLf();
            subbuilder.CrLf();
            subbuilder.CrLf();
            subbuilder.PartialCut();
            // The buffer is swapped for the rebuilt one, so any later append follows the cut code.
            sb = subbuilder.sb;
            return this;
        }

        public EscPos StartReverseBlock()
        {
            sb.Append(START_REVERSE_BLOCK);
            return this;
        }

        public EscPos StopReverseBlock()
        {
            sb.Append(STOP_REVERSE_BLOCK);
            return this;
        }

        /// <summary>
        /// The three feeds go through CrLf, so they add 3 to LineCount.
        /// </summary>
        public EscPos FeedAndPartialCut()
        {
            CrLf();
            CrLf();
            CrLf();
            sb.Append(PRINT_FF1_PARTIALCUT);
            return this;
        }

        public EscPos PartialCut()
        {
            sb.Append(PRINT_FF1_PARTIALCUT);
            return this;
        }

        public EscPos FullCut()
        {
            sb.Append(PRINT_FF1_FULLCUT);
            return this;
        }

        /// <summary>
        /// The width follows the last style method, so after DoubleWidth with the 42 profile this
        /// draws 21 dashes. LineWithUnderscore, LineWithDot, LineWithStars and LineWithEqual work
        /// the same way.
        /// </summary>
        public EscPos LineWithMinus()
        {
            sb.Append('-', CharCountPerLine).Append(CRLF);
            LineCount++;
            return this;
        }

        /// <summary>
        /// Always draws 21 centered dashes from the constant, whatever the profile. It leaves
        /// regular mode active without changing CharCountPerLine, and it returns to left alignment.
        /// </summary>
        public EscPos MiLineWithMinus()
        {
            sb.Append($"{ALIGNMENT_CENTER}{REGULAR}{new string('-', S_DoubleWidthMaxCharCountPerLine)}{ALIGNMENT_LEFT}").Append(CRLF);
            LineCount++;
            return this;
        }

        public EscPos LineWithUnderscore()
        {
            sb.Append('_', CharCountPerLine).Append(CRLF);
            LineCount++;
            return this;
        }

        public EscPos MiLineWithUnderscore()
        {
            sb.Append($"{ALIGNMENT_CENTER}{REGULAR}{new string('_', S_DoubleWidthMaxCharCountPerLine)}{ALIGNMENT_LEFT}").Append(CRLF);
            LineCount++;
            return this;
        }

        public EscPos LineWithDot()
        {
            sb.Append('.', CharCountPerLine).Append(CRLF);
            LineCount++;
            return this;
        }

        public EscPos LineWithStars()
        {
            sb.Append('*', CharCountPerLine).Append(CRLF);
            LineCount++;
            return this;
        }

        public EscPos LineWithEqual()
        {
            sb.Append('=', CharCountPerLine).Append(CRLF);
            LineCount++;
            return this;
        }
        #endregion
        #region protected funcs

        /// <summary>
        /// StringBuilder.Replace changes the buffer itself, so the € mapping stays in the buffer
        /// after this call.
        /// </summary>
        public override string ToString()
        {
            return sb.Replace("€", "E").ToString();
        }

        public EscPos Init()
        {
            sb.Append(INIT);
            return this;
        }
        /// <summary>
        /// Returns s unchanged when it fits; otherwise returns its first maxLength characters.
        /// </summary>
        public String Cut(int maxLength, String s)
        {
            if (s.Length <= maxLength)
            {
                return s;
            }
            return s.Substring(0, maxLength);
        }
        #endregion

        public EscPos ItalicOn()
        {
            sb.Append(ITALIC_ON);
            return this;
        }

        public EscPos ItalicOff()
        {
            sb.Append(ITALIC_OFF);
            return this;
        }

        /// <summary>
        /// Appends the text without character mapping, truncation or a change to LineCount.
        /// </summary>
        public EscPos WriteRawText(string rawText)
        {
            sb.Append(rawText);
            return this;
        }

        /// <summary>
        /// Counts characters in the buffer, which can differ from the number of bytes sent.
        /// </summary>
        public int Length { get { return sb.Length; } }

        /// <summary>
        /// SwitchToSlipPrinter and EjectAndSwitchToReceiptPrinter append their fixed mode codes as
        /// raw text.
        /// </summary>
        public EscPos SwitchToSlipPrinter()
        {
            return WriteRawText(SWITCH_TO_SLIP_MODE);
        }

        public EscPos EjectAndSwitchToReceiptPrinter()
        {
            return WriteRawText(EJECT_AND_SWITCH_TO_RECEIPT_MODE);
        }



    }

}
