/*
 * Holds a parsed field's text and a confidence score kept within 0 to 1.
 */
using System;

namespace Jalralia.SDK.DocumentEngine
{
    public class TextField : ITextField
    {
        private string m_text = null;
        private float m_confidence = 0f;

        /// <summary>
        /// Starts with empty text and zero confidence.
        /// </summary>
        public TextField() : this(string.Empty, 0f) { }

        public TextField(string text, float confidence)
        {
            this.Text = text;
            this.Confidence = confidence;
        }

        public string Text
        {
            get => m_text;
            set => m_text = value;
               
        }

        public float Confidence
        {
            get => m_confidence;
            set
            {
                // Both ends pass: 0 and 1 are accepted, while 1.5 or -0.1 throw. The constructors
                // go through this setter, so they check too.
                if (value > 1.0f || value < 0.0)
                    throw new ArgumentOutOfRangeException("The confidence value must be in the range [0, 1].");
                
                m_confidence = value;
            }
        }
    }
}
