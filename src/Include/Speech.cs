/*
 * Speaks messages aloud through one shared SpeechSynthesizer, which the first SpeakAsync creates
 * and configures from the stored SpeechSettingModel. Setting reads the stored settings anew on
 * every access.
 */
using Common.Utils;
using System.Speech.Synthesis;

namespace TMS.Transport.Include
{
   public class Speech
    {
        static SpeechSynthesizer speak;
        public static SpeechSettingModel Setting
        {
            get
            {

               return SerializeUtils.Get<SpeechSettingModel>();
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        static void Init() 
        {
            speak = new SpeechSynthesizer();
            speak.Rate =Setting.Speed;//设置语速-10到10，0正常
            speak.Volume = 100;//设置音量

            try
            {
                // If the stored voice is null or not installed, the exception is swallowed and the
                // synthesizer keeps its default voice.
                speak.SelectVoice(Setting.Voice);
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// 语音播报
        /// </summary>
        public static void SpeakAsync(string message) 
        {
            // Init runs only while speak is null, so settings changed after the first call do not
            // reach the synthesizer.
            if (speak == null)
            {
                Init();
            }
            try
            {
                speak.SpeakAsync(message);

            }
            catch (System.Exception)
            {


            }
        }
    }
}
