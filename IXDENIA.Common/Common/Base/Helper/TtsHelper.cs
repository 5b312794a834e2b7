/*
 * Speaks text through one SpeechSynthesizer that is shared by all calls and created on first use.
 * Each text is logged first, and speech errors are only logged, so callers never see them.
 */
using System.Speech.Synthesis;

namespace IXDENIA.Common.Base.Helper
{
    /// <summary>
    /// 语音播报
    /// </summary>
    public static class TtsHelper
    {
        private static SpeechSynthesizer _Synth;

        /// <summary>
        /// 播报
        /// </summary>
        /// <param name="text">内容</param>
        /// <param name="stopBefore">是否先停止正在播报的内容</param>
        public static void Speak(string text, bool stopBefore = false)
        {
            LogHelper.Write("播报：" + text);
            try
            {
                // Created on the first Speak; Stop before any Speak does nothing.
                _Synth ??= new SpeechSynthesizer();
                if (stopBefore)
                    _Synth.SpeakAsyncCancelAll();
                // Returns at once; speech plays in the background.
                _Synth.SpeakAsync(text);
            }
            catch (Exception ex)
            {
                //没有语音功能时（非Windows）只记录日志
                LogHelper.Write("语音不可用：" + ex.Message);
            }
        }

        /// <summary>
        /// 停止播报
        /// </summary>
        public static void Stop()
        {
            try
            {
                _Synth?.SpeakAsyncCancelAll();
            }
            catch (Exception ex)
            {
                LogHelper.Write("语音不可用：" + ex.Message);
            }
        }
    }
}
