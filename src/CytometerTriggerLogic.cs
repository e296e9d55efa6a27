/*
 * Describes how an event is triggered from one or two channels, and after deserialization drops a
 * second channel that repeats the primary or is missing, setting the logic to None.
 */
using System;
using System.Runtime.Serialization;

namespace BeldeVel
{
    [Serializable]
    public struct CytometerTriggerLogic
    {
        public string PrimaryChannelName;

        public EnumThresholdTypeDefine PrimaryChannelType;

        public EnumTriggerLogicDefine TriggerLogic;

        public string SecondChannelName;

        public EnumThresholdTypeDefine SecondChannelTpye;

        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            // The comparison is ordinal, so names that differ only in case stay as two separate
            // channels.
            if (string.Equals(PrimaryChannelName, SecondChannelName, StringComparison.Ordinal))
            {
                SecondChannelName = "";
            }

            if (string.IsNullOrEmpty(SecondChannelName))
            {
                SecondChannelName = string.Empty;
                TriggerLogic = EnumTriggerLogicDefine.None;
            }
        }
    }
}
