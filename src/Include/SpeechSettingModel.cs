/*
 * Serializable speech settings: a voice name, a speed clamped to the synthesizer's range, and
 * settings groups for check-in, check-out and forwarding. When no group is set, its getter creates
 * an empty one, so callers can reach nested settings without null checks. The Exception text falls
 * back to a localized default.
 */
using System;

namespace TMS.Transport.Include
{
    [Serializable]
    public class SpeechSettingModel
    {
        CheckIn _checkIn;

        CheckOut _checkOut;

        Forward _forward;

        string _exception;

        int _speed;
        /// <summary>
        /// 语音角色
        /// </summary>

        public string Voice { get; set; }

        /// <summary>
        /// 语速
        /// </summary>

        public int Speed
        {
            get { return _speed; }
            set
            {
                // Clamps the value into -10..10, the range SpeechSynthesizer.Rate accepts. For
                // example, 15 is stored as 10 and -20 as -10.
                if (value < -10)
                {
                    value = -10;
                }
                if (value > 10)
                {
                    value = 10;
                }
                _speed = value;
            }
        }

        /// <summary>
        /// 进港
        /// </summary>
        public CheckIn CheckIn
        {
            get
            {
                // While the field is null, as on a new object, a fresh default group is created
                // and kept, so later reads return the same instance.
                if (_checkIn == null)
                {

                    _checkIn = new CheckIn();
                }
                return _checkIn;
            }
            set { _checkIn = value; }
        }

        /// <summary>
        /// 出港
        /// </summary>
        public CheckOut CheckOut
        {
            get
            {
                if (_checkOut == null)
                {

                    _checkOut = new CheckOut();
                }
                return _checkOut;
            }
            set { _checkOut = value; }
        }
        /// <summary>
        /// 中转
        /// </summary>
        public Forward Forward
        {
            get
            {
                if (_forward == null)
                {

                    _forward = new Forward();
                }
                return _forward;
            }
            set { _forward = value; }
        }

        public string Exception
        {
            get
            {
                // Assigning null resets the text: the next read fetches the localized default and
                // caches it in the field.
                if (_exception == null)
                {
                    _exception = Include.Language.Get("Lang.Speech.Exception");
                }
                return _exception;
            }
            set { _exception = value; }
        }
    }
}
