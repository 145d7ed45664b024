/*
 * Holds two forwarding prompt texts, InputSuccess and Bag. Each returns its stored text or, when
 * that text is blank, the localized default under Lang.Speech.Forward, which is then cached in the
 * field.
 */
using System;

namespace TMS.Transport.Include
{
    [Serializable]
    public class Forward
    {
        private string _inputSuccess;
        public string InputSuccess
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_inputSuccess))
                {
                    _inputSuccess = Language.Get("Lang.Speech.Forward.InputSuccess");
                }

                return _inputSuccess;
            }
            set => _inputSuccess = value;
        }
        
        private string _bag;
        public string Bag
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_bag))
                {
                    _bag = Language.Get("Lang.Speech.Forward.Bag");
                }

                return _bag;
            }
            // Assigning a blank value brings back the default on the next read.
            set => _bag = value;
        }
    }
}
