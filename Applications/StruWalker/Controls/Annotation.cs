/*
 * Holds a note tied to a model entity by two leader points, and can replace its shown text with a
 * translation fetched from the Google Cloud Translation REST API. The original text and the
 * translation live in separate fields. DisplayText prefers the translation, and writing
 * OriginalText or calling ClearTranslation discards it. TranslateText builds a request URL, posts
 * it, and pulls the translated string out of the JSON reply with a regular expression.
 * WeakReference<T> lets other objects refer to an annotation without keeping it alive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>A text note on the model: a leader from a point on an entity to where the text sits, with an optional translation.</summary>
    [Serializable]
    public class Annotation
    {
        /// <summary>
        /// Only these eight languages map to codes. Any other value, such as auto-detect as the
        /// destination, makes the dictionary lookup throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<Translator.Language, string> LanguageCodes = new Dictionary<Translator.Language, string>
        {
            { Translator.Language.English, "en" }, { Translator.Language.French, "fr" }, { Translator.Language.German, "de" },
            { Translator.Language.Italian, "it" }, { Translator.Language.Spanish, "es" }, { Translator.Language.Dutch, "nl" },
            { Translator.Language.Portuguese, "pt" }, { Translator.Language.Polish, "pl" }
        };

        /// <summary>
        /// Null means no translation is held.
        /// </summary>
        private string mTranslatedText;

        public Annotation(Entity entity, Vector3 startPosition, Vector3 endPosition, string text, string category)
        {
            Entity = entity;
            StartPosition = startPosition;
            EndPosition = endPosition;
            // Set through the property, so the translation field is cleared as well.
            OriginalText = text;
            Category = category;
            DrawColor = Color.Black;
        }

        public Entity Entity { get; private set; }

        public Vector3 StartPosition { get; set; }

        public Vector3 EndPosition { get; set; }

        public string Category { get; set; }

        public Color DrawColor { get; set; }

        public bool Hidden { get; set; }

        /// <summary>The text as written; editing it drops the translation.</summary>
        public string OriginalText
        {
            get { return mOriginalText; }
            set { mOriginalText = value; mTranslatedText = null; }
        }

        private string mOriginalText;

        /// <summary>The translation when there is one, else the original text.</summary>
        public string DisplayText
        {
            get { return mTranslatedText ?? mOriginalText; }
        }

        public void ClearTranslation()
        {
            mTranslatedText = null;
        }

        /// <summary>Translates the text through the translation service with the user's key (<see cref="Translator.GoogleTranslateAPIKey"/>).</summary>
        public void TranslateText(Translator.Language source, Translator.Language destination)
        {
            // The key is checked first, so a missing key throws even when there is nothing to
            // translate.
            if (string.IsNullOrEmpty(Translator.GoogleTranslateAPIKey))
            {
                throw new InvalidOperationException("No key for the translation service.");
            }
            // Empty text or equal languages return early and leave any earlier translation in
            // place.
            if (string.IsNullOrEmpty(mOriginalText) || source == destination)
            {
                return;
            }
            var query = new StringBuilder("https://translation.googleapis.com/language/translate/v2?format=text");
            query.Append("&key=").Append(Uri.EscapeDataString(Translator.GoogleTranslateAPIKey));
            query.Append("&target=").Append(LanguageCodes[destination]);
            if (source != Translator.Language.LanguageAutoDetect)
            {
                query.Append("&source=").Append(LanguageCodes[source]);
            }
            query.Append("&q=").Append(Uri.EscapeDataString(mOriginalText));
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // UploadString sends a POST with an empty body; network or HTTP errors surface as
                // WebException.
                string response = client.UploadString(query.ToString(), string.Empty);
                // Captures the first translatedText string value, allowing backslash-escaped
                // characters such as an escaped quote inside it.
                Match match = Regex.Match(response, "\"translatedText\"\\s*:\\s*\"((?:[^\"\\\\]|\\\\.)*)\"");
                // With no match, the previous translation, if any, stays.
                if (match.Success)
                {
                    mTranslatedText = Regex.Unescape(match.Groups[1].Value);
                }
            }
        }
    }

    public class AnnotationEventArgs : EventArgs
    {
        public AnnotationEventArgs(Annotation annotation)
        {
            Annotation = annotation;
        }

        public Annotation Annotation { get; private set; }
    }

    /// <summary>A weak reference whose target is read as the referenced type (tree nodes hold annotations this way).</summary>
    public class WeakReference<T> : WeakReference where T : class
    {
        public WeakReference(T target)
            : base(target)
        {
        }

        /// <summary>
        /// Hides the base Target with a typed getter. It returns null once the object has been
        /// collected or when the target is not a T.
        /// </summary>
        public new T Target
        {
            get { return base.Target as T; }
        }
    }
}
