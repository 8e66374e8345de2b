/*
 * Declares read-only static string properties, each returning a fixed pattern identifier whose
 * text is the property name without its ID prefix. No state is kept and no call order is needed.
 * The identifiers are grouped by the suffix after the last underscore. None of their texts begins
 * with NotchSquareMiddle, so they cannot clash with the mid notch identifiers declared in the same
 * class.
 */
using TALLENEX.Shared.Geometry;
using Vector2 = TALLENEX.Shared.Geometry.Vector2;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        /// <summary>
        /// Pattern identifiers are fixed strings. Renaming one changes the key under which the
        /// pattern is registered and looked up.
        /// </summary>
        public static string IDNotchSquareWebFrontTop_B
        {
            // The getter has no backing field and builds nothing, so every read returns the same
            // interned literal instance.
            get
            {
                // Because this is a property rather than a const, the literal is not copied into
                // calling code at compile time. Callers read it when they run.
                return "NotchSquareWebFrontTop_B";
            }
        }

        /// <summary>
        /// This differs from the identifier above only in the word Top or Bot. A slip between the
        /// two would pick the other variant's key without any error.
        /// </summary>
        public static string IDNotchSquareWebFrontBot_B
        {
            get
            {
                return "NotchSquareWebFrontBot_B";
            }
        }

        public static string IDNotchSquareWebFrontTop_I
        {
            get
            {
                return "NotchSquareWebFrontTop_I";
            }
        }

        public static string IDNotchSquareWebFrontBot_I
        {
            get
            {
                return "NotchSquareWebFrontBot_I";
            }
        }

        /// <summary>
        /// Full and Partial variants for the same flange and side are separate keys. Every text in
        /// this file is distinct from every other one.
        /// </summary>
        public static string IDNotchSquareBotFlangeTop_Full_I
        {
            get
            {
                return "NotchSquareBotFlangeTop_Full_I";
            }
        }

        public static string IDNotchSquareBotFlangeBot_Full_I
        {
            get
            {
                return "NotchSquareBotFlangeBot_Full_I";
            }
        }

        public static string IDNotchSquareBotFlangeTop_Partial_I
        {
            get
            {
                return "NotchSquareBotFlangeTop_Partial_I";
            }
        }

        public static string IDNotchSquareBotFlangeBot_Partial_I
        {
            get
            {
                return "NotchSquareBotFlangeBot_Partial_I";
            }
        }

        public static string IDNotchSquareTopFlangeTop_Partial_I
        {
            get
            {
                return "NotchSquareTopFlangeTop_Partial_I";
            }
        }

        public static string IDNotchSquareTopFlangeBot_Partial_I
        {
            get
            {
                return "NotchSquareTopFlangeBot_Partial_I";
            }
        }

        /// <summary>
        /// The Only identifiers are their own keys and share no text prefix with the Full or
        /// Partial ones beyond the flange and side words.
        /// </summary>
        public static string IDNotchSquareBotFlangeOnlyTop_I
        {
            get
            {
                return "NotchSquareBotFlangeOnlyTop_I";
            }
        }

        public static string IDNotchSquareBotFlangeOnlyBot_I
        {
            get
            {
                return "NotchSquareBotFlangeOnlyBot_I";
            }
        }

        public static string IDNotchSquareTopFlangeOnlyTop_I
        {
            get
            {
                return "NotchSquareTopFlangeOnlyTop_I";
            }
        }

        public static string IDNotchSquareTopFlangeOnlyBot_I
        {
            get
            {
                return "NotchSquareTopFlangeOnlyBot_I";
            }
        }

        public static string IDNotchSquareWebFrontTop_U
        {
            get
            {
                return "NotchSquareWebFrontTop_U";
            }
        }

        public static string IDNotchSquareWebFrontBot_U
        {
            get
            {
                return "NotchSquareWebFrontBot_U";
            }
        }

        public static string IDNotchSquareBotFlangeOnlyBot_U
        {
            get
            {
                return "NotchSquareBotFlangeOnlyBot_U";
            }
        }

        public static string IDNotchSquareTopFlangeOnlyTop_U
        {
            get
            {
                return "NotchSquareTopFlangeOnlyTop_U";
            }
        }

        public static string IDNotchSquareBotFlangeTop_Partial_U
        {
            get
            {
                return "NotchSquareBotFlangeTop_Partial_U";
            }
        }

        public static string IDNotchSquareTopFlangeBot_Partial_U
        {
            get
            {
                return "NotchSquareTopFlangeBot_Partial_U";
            }
        }

        public static string IDNotchSquareWebFrontBot_L
        {
            get
            {
                return "NotchSquareWebFrontBot_L";
            }
        }

        public static string IDNotchSquareWebFrontOnlyTop_L
        {
            get
            {
                return "NotchSquareWebFrontOnlyTop_L";
            }
        }

        public static string IDNotchSquareBotFlangeTop_Partial_L
        {
            get
            {
                return "NotchSquareBotFlangeTop_Partial_L";
            }
        }

        public static string IDNotchSquareTopFlangeOnlyTop_L
        {
            get
            {
                return "NotchSquareTopFlangeOnlyTop_L";
            }
        }

        /// <summary>
        /// The _UL text is distinct from every _U and _L identifier here, and it is not formed by
        /// joining them.
        /// </summary>
        public static string IDNotchSquareBotFlangeTop_Full_UL
        {
            get
            {
                return "NotchSquareBotFlangeTop_Full_UL";
            }
        }

        public static string IDNotchSquareWebFrontTop_T
        {
            get
            {
                return "NotchSquareWebFrontTop_T";
            }
        }

        public static string IDNotchSquareWebFrontBot_T
        {
            get
            {
                return "NotchSquareWebFrontBot_T";
            }
        }

        public static string IDNotchSquareBotFlangeTop_Full_T
        {
            get
            {
                return "NotchSquareBotFlangeTop_Full_T";
            }
        }

        public static string IDNotchSquareBotFlangeBot_Full_T
        {
            get
            {
                return "NotchSquareBotFlangeBot_Full_T";
            }
        }

        public static string IDNotchSquareBotFlangeTop_Partial_T
        {
            get
            {
                return "NotchSquareBotFlangeTop_Partial_T";
            }
        }

        public static string IDNotchSquareBotFlangeBot_Partial_T
        {
            get
            {
                return "NotchSquareBotFlangeBot_Partial_T";
            }
        }

        public static string IDNotchSquareBotFlangeOnlyTop_T
        {
            get
            {
                return "NotchSquareBotFlangeOnlyTop_T";
            }
        }

        public static string IDNotchSquareBotFlangeOnlyBot_T
        {
            get
            {
                return "NotchSquareBotFlangeOnlyBot_T";
            }
        }

        public static string IDNotchSquareBotFlangeTop_Full_M
        {
            get
            {
                return "NotchSquareBotFlangeTop_Full_M";
            }
        }

        public static string IDNotchSquareBotFlangeBot_Full_M
        {
            get
            {
                return "NotchSquareBotFlangeBot_Full_M";
            }
        }

        /// <summary>
        /// Unlike the other web front identifiers, the _M ones carry Full in their text. Their
        /// names therefore cannot be derived from the other web front names by changing only the
        /// suffix.
        /// </summary>
        public static string IDNotchSquareWebFrontTop_Full_M
        {
            get
            {
                return "NotchSquareWebFrontTop_Full_M";
            }
        }

        public static string IDNotchSquareWebFrontBot_Full_M
        {
            get
            {
                return "NotchSquareWebFrontBot_Full_M";
            }
        }

        public static string IDNotchSquareBotFlangeTop_Partial_M
        {
            get
            {
                return "NotchSquareBotFlangeTop_Partial_M";
            }
        }

        public static string IDNotchSquareBotFlangeBot_Partial_M
        {
            get
            {
                // This is the last of the _M set. Any identifier added after it needs a text
                // unique across the whole class, including the NotchSquareMiddle ones.
                return "NotchSquareBotFlangeBot_Partial_M";
            }
        }
    }
}
