/*
 * Each new instance, including every encoder that PDF417 builds, calls the inherited isTrial,
 * displayFrequency and message setters once with fixed values.
 */
namespace Licensing {
    using System.Drawing;

    internal class TrialWatermark : Common.F {
        public TrialWatermark() {
            isTrial(false);
            displayFrequency(3);
            messageContent("samplevendor.example");
            messageFontStyle(new Font("Arial", 12f, FontStyle.Regular));
            messageColor(Color.Red);
            messagePosition(0);
        }
    }
}
