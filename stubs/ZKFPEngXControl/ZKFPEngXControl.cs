// Stand-in for the fingerprint sensor's engine (a device, not rebuilt here). No sensor is read: the
// touch is the template given in the environment variable ZKFP_TEMPLATE, captured once the engine
// has started. Two templates match when their texts are equal.
using System;
using System.Threading;

namespace ZKFPEngXControl
{
    public delegate void OnCaptureEventHandler(bool ActionResult, object ATemplate);

    public class ZKFPEngX
    {
        private string captured = "";
        private bool started;

        public event OnCaptureEventHandler OnCapture;

        /// <summary>
        /// Starts the engine; 0 when it has started. The capture event follows through the
        /// caller's message loop, as a touch would.
        /// </summary>
        public int InitEngine()
        {
            started = true;
            string template = Environment.GetEnvironmentVariable("ZKFP_TEMPLATE");
            if (!string.IsNullOrEmpty(template))
            {
                SynchronizationContext.Current.Post(_ =>
                {
                    if (!started) return;
                    captured = template;
                    OnCapture?.Invoke(true, template);
                }, null);
            }
            return 0;
        }

        public void EndEngine()
        {
            started = false;
        }

        public string GetTemplateAsString()
        {
            return captured;
        }

        public bool VerFingerFromStr(ref string RegTemplate, string VerTemplate, bool DoLearning, ref bool RegChanged)
        {
            RegChanged = false;
            return RegTemplate == VerTemplate;
        }
    }
}
