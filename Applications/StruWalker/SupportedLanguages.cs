using TALLENEX.Shared.Controls;
using System.Windows.Forms;
namespace TALLENEX.Applications.StruWalker
{
    /// <summary>
    /// The varying SupportedLanguages
    /// </summary>
    public enum SupportedLanguages
    {
        /// <summary>
        /// if language is self or not set
        /// </summary>
        Default = 0,

        /// <summary>
        /// English as the language
        /// </summary>
        English = 1,

        /// <summary>
        /// French as the language
        /// </summary>
        French=2,

        /// <summary>
        /// Dutch as the language
        /// </summary>
        Dutch=3,

        /// <summary>
        /// Greek as the language
        /// </summary>
        Greek=4,

        /// <summary>
        /// Italian as the language
        /// </summary>
        Italian=5,

        /// <summary>
        /// Spanish as the language
        /// </summary>
        Spanish = 6,

        /// <summary>
        /// Chinese as the language
        /// </summary>
        Chinese=7,

        /// <summary>
        /// Russian as the language
        /// </summary>
        Russian=8
    }
}
