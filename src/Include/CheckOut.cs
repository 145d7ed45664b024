/*
 * Holds the check-out prompt texts. It follows the same pattern as the check-in settings, but its
 * keys sit under Lang.Speech.CheckOut and its prompts differ, including repeated orders, service
 * rejection and money. When its field is blank, each getter looks up the localized default and
 * caches it. Each setter stores the caller's text as given. Instances are serializable, so the
 * stored field values go with the object.
 */
using Common.Models;
using System;

namespace TMS.Transport.Include
{
    [Serializable]
    public class CheckOut
    {
        /// <summary>
        /// These fields are named like the check-in ones but belong to this class and use their own
        /// keys, so texts set for check-in do not carry over here.
        /// </summary>
        private string _orderRequired;
        public string OrderRequired
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_orderRequired))
                {
                    // The lookup runs only when a read finds the field blank. A field that is
                    // never read stays null and is serialized as null.
                    _orderRequired = Language.Get("Lang.Speech.CheckOut.OrderRequired");
                }

                return _orderRequired;
            }
            set => _orderRequired = value;
        }

        private string _orderProcessed;
        public string OrderProcessed
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_orderProcessed))
                {
                    _orderProcessed = Language.Get("Lang.Speech.CheckOut.OrderProcessed");
                }

                return _orderProcessed;
            }
            set => _orderProcessed = value;
        }

        private string _orderRepeated;
        public string OrderRepeated
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_orderRepeated))
                {
                    _orderRepeated = Language.Get("Lang.Speech.CheckOut.OrderRepeated");
                }

                return _orderRepeated;
            }
            // A non-blank value overrides the default for this instance only. Other CheckOut
            // instances still read their own fields.
            set => _orderRepeated = value;
        }

        private string _multiplePiecesWarn;
        public string MultiplePiecesWarn
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_multiplePiecesWarn))
                {
                    _multiplePiecesWarn = Language.Get("Lang.Speech.CheckOut.MultiplePiecesWarn");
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
                    _inputSuccess = Language.Get("Lang.Speech.CheckOut.InputSuccess");
                }

                return _inputSuccess;
            }
            set => _inputSuccess = value;
        }

        private string _serviceReject;
        public string ServiceReject
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_serviceReject))
                {
                    _serviceReject = Language.Get("Lang.Speech.CheckOut.ServiceReject");
                }

                return _serviceReject;
            }
            set => _serviceReject = value;
        }

        private string _moneyRequired;
        public string MoneyRequired
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_moneyRequired))
                {
                    // MoneyRequired has its own key, so its default text is changed in the
                    // language data, not in this class.
                    _moneyRequired = Language.Get("Lang.Speech.CheckOut.MoneyRequired");
                }

                return _moneyRequired;
            }
            set => _moneyRequired = value;
        }

        private string _passRequired;
        public string PassRequired
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_passRequired))
                {
                    _passRequired = Language.Get("Lang.Speech.CheckOut.PassRequired");
                }

                return _passRequired;
            }
            set => _passRequired = value;
        }
        
       
    }
}
