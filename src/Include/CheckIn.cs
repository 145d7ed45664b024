/*
 * Holds the check-in prompt texts kept under the Speech language keys, each readable and writable
 * as a string property. When its backing field is null, empty or whitespace, every getter looks up
 * a localized default under Lang.Speech.CheckIn followed by the property name, stores it in the
 * field and returns it. A caller can replace any prompt through its setter. The class is marked
 * serializable, so the field values travel with the object, including defaults that have already
 * been read.
 */
using Common.Models;
using System;

namespace TMS.Transport.Include
{
    /// <summary>
    /// 收件设置
    /// </summary>
    [Serializable]
    public class CheckIn
    {
        /// <summary>
        /// The backing field stays null until the setter or the first read fills it.
        /// </summary>
        private string _orderRequired;
        public string OrderRequired
        {
            get
            {
                // IsNullOrWhiteSpace is used instead of a null check, so a blank custom text such
                // as a single space also counts as unset and is replaced by the default.
                if (string.IsNullOrWhiteSpace(_orderRequired))
                {
                    // Writing the looked-up text into the field caches it, so later reads skip the
                    // lookup. A language switch after the first read therefore does not show in
                    // this instance.
                    _orderRequired = Language.Get("Lang.Speech.CheckIn.OrderRequired");
                }

                return _orderRequired;
            }
            // Assigning null or whitespace does not clear the prompt, because the next read
            // restores the localized default.
            set => _orderRequired = value;
        }

        private string _orderProcessed;
        public string OrderProcessed
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_orderProcessed))
                {
                    _orderProcessed = Language.Get("Lang.Speech.CheckIn.OrderProcessed");
                }

                return _orderProcessed;
            }
            set => _orderProcessed = value;
        }

        private string _multiplePiecesWarn;
        public string MultiplePiecesWarn
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_multiplePiecesWarn))
                {
                    _multiplePiecesWarn = Language.Get("Lang.Speech.CheckIn.MultiplePiecesWarn");
                }

                return _multiplePiecesWarn;
            }
            set => _multiplePiecesWarn = value;
        }

        private string _inputSuccess;
        public string InputSuccess
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_inputSuccess))
                {
                    _inputSuccess = Language.Get("Lang.Speech.CheckIn.InputSuccess");
                }

                return _inputSuccess;
            }
            set => _inputSuccess = value;
        }

        private string _weightRequired;
        public string WeightRequired
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_weightRequired))
                {
                    _weightRequired = Language.Get("Lang.Speech.CheckIn.WeightRequired");
                }

                return _weightRequired;
            }
            set => _weightRequired = value;
        }

        private string _sizeRequired;
        public string SizeRequired
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_sizeRequired))
                {
                    _sizeRequired = Language.Get("Lang.Speech.CheckIn.SizeRequired");
                }

                return _sizeRequired;
            }
            set => _sizeRequired = value;
        }

        private string _sizeRequiredWarn;
        public string SizeRequiredWarn
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_sizeRequiredWarn))
                {
                    _sizeRequiredWarn = Language.Get("Lang.Speech.CheckIn.SizeRequiredWarn");
                }

                return _sizeRequiredWarn;
            }
            set => _sizeRequiredWarn = value;
        }

        private string _passRequired;
        public string PassRequired
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_passRequired))
                {
                    _passRequired = Language.Get("Lang.Speech.CheckIn.PassRequired");
                }

                return _passRequired;
            }
            set => _passRequired = value;
        }

        private string _weightDeviation;
        public string WeightDeviation
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_weightDeviation))
                {
                    _weightDeviation = Language.Get("Lang.Speech.CheckIn.WeightDeviation");
                }

                return _weightDeviation;
            }
            set => _weightDeviation = value;
        }

        /// <summary>
        /// The key suffix repeats the property name as spelled, ChanneStop, so the language data
        /// must hold an entry under exactly that spelling.
        /// </summary>
        private string _channeStop;
        public string ChanneStop
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_channeStop))
                {
                    _channeStop = Language.Get("Lang.Speech.CheckIn.ChanneStop");
                }

                return _channeStop;
            }
            set => _channeStop = value;
        }

    }
}
