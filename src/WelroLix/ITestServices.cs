/*
 * Contract for test hooks: logging, screenshots, memory reports, and CPU sampling started and
 * stopped by separate calls.
 */
using UnityEngine;

namespace WelroLix 
{
    public interface ITestServices
    {
        void LogMessage(string message, LogStyle style = LogStyle.None);
        void LogError(string message);
        void TakeScreenShot(string label);
        void LogMemoryUse();
        void StartCpuSampling(int samplingRateInMillis);
        void StopCpuSampling();
        void LogMessageOnSlackNow(string message, LogStyle style = LogStyle.None);
    }
}
