/*
 * Builds the channels and configurations the tests use, and saves and loads objects through a
 * real BinaryFormatter round trip, optionally leaving fields out the way older data lacks them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BeldeVel;
using DALVEVIK_Signal_RDC;

namespace BeldeVel.Tests
{
    /// <summary>
    /// Every test builds its configurations here, and the round-trip helpers run objects through a
    /// save and load with BinaryFormatter.
    /// </summary>
    internal static class TestData
    {
        /// <summary>A channel in use with unit scalings and the given dye names.</summary>
        public static CytometerChannel NewChannel(EnumChannelDefine id, string name, params string[] dyes)
        {
            CytometerChannel channel = new CytometerChannel();
            channel.Channel = new Channel { ChannelID = id, ChannelName = name };
            // AD_ID is the channel's enum value and DA_ID is that value plus 100, so the two ids
            // of a channel differ and each follows from its id.
            channel.AD_ID = (int)id;
            channel.DA_ID = 100 + (int)id;
            channel.HeightScaling = 1f;
            channel.AreaScaling = 1f;
            // Channels start in use, and tests set UseFluorescence to false to make one unusable.
            channel.UseFluorescence = true;
            // The dye array is copied into a new list, so the channel does not share the caller's
            // params array.
            channel.FluorescenceNames = new List<string>(dyes);
            return channel;
        }

        /// <summary>FSC, SSC, FL1 (FITC) and FL2 (PE), all in use, width on FSC.</summary>
        public static CytometerInfo NewInfo()
        {
            return NewInfo(
                NewChannel(EnumChannelDefine.FSC, "FSC"),
                NewChannel(EnumChannelDefine.SSC, "SSC"),
                NewChannel(EnumChannelDefine.FL1, "FL1", "FITC"),
                NewChannel(EnumChannelDefine.FL2, "FL2", "PE"));
        }

        /// <summary>
        /// The width channel is always set to "FSC" here, whatever the channel order; callers
        /// overwrite it when they need another.
        /// </summary>
        public static CytometerInfo NewInfo(params CytometerChannel[] channels)
        {
            CytometerInfo info = new CytometerInfo();
            info.ListChannels.AddRange(channels);
            info.WidthChannelName = "FSC";
            return info;
        }

        public static CytometerTriggerLogic Trigger(string primary, EnumTriggerLogicDefine logic, string second)
        {
            CytometerTriggerLogic trigger = new CytometerTriggerLogic();
            trigger.PrimaryChannelName = primary;
            trigger.PrimaryChannelType = EnumThresholdTypeDefine.ManualThreshold;
            trigger.TriggerLogic = logic;
            trigger.SecondChannelName = second;
            trigger.SecondChannelTpye = EnumThresholdTypeDefine.ManualThreshold;
            return trigger;
        }

        /// <summary>The signal list as "FSC.H FSC.A ... FSC-Width Time".</summary>
        public static string Signals(CytometerInfo info)
        {
            // Height signals print as name plus ".H", area signals as name plus ".A", and any
            // other signal by its SignalName, for example "FSC.H FSC.A SSC-Width Time".
            return string.Join(" ", info.ListSignal.Select(s =>
                s.ChannelSignalType == EnumChannelSignalType.ChannelHeight ? s.ChannelName + ".H" :
                s.ChannelSignalType == EnumChannelSignalType.ChannelArea ? s.ChannelName + ".A" : s.SignalName));
        }

        public static T RoundTrip<T>(T value)
        {
            // Only the saving formatter is passed in; loading always uses a plain BinaryFormatter.
            return (T)Load(Save(value, new BinaryFormatter()));
        }

        /// <summary>
        /// Saves without the named fields of type T, as data written before those fields existed,
        /// then loads it normally.
        /// </summary>
        public static T RoundTripWithout<T>(T value, params string[] fields)
        {
            // The surrogate is registered for exactly T, so it shapes how objects of type T are
            // written. Objects of other types inside the graph are written normally.
            SurrogateSelector selector = new SurrogateSelector();
            selector.AddSurrogate(typeof(T), new StreamingContext(StreamingContextStates.All), new FieldsLeftOut(fields));
            // The stream omits the listed fields, and Load reads it without the selector, so the
            // type's own load path sees data that lacks those fields.
            return (T)Load(Save(value, new BinaryFormatter { SurrogateSelector = selector }));
        }

        public static void SetPrivate(object target, string property, object value)
        {
            // The property is looked up among non-public instance members by name. A wrong name
            // makes GetProperty return null, and the SetValue call then throws.
            target.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static MemoryStream Save(object value, BinaryFormatter formatter)
        {
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, value);
            // The stream is rewound so that Deserialize reads from the first byte just written.
            stream.Position = 0;
            return stream;
        }

        private static object Load(MemoryStream stream)
        {
            // No surrogate selector is set here, so loading follows the same path as data saved by
            // the program.
            return new BinaryFormatter().Deserialize(stream);
        }

        private sealed class FieldsLeftOut : ISerializationSurrogate
        {
            private readonly string[] m_Fields;

            public FieldsLeftOut(string[] fields)
            {
                m_Fields = fields;
            }

            /// <summary>
            /// Each serializable field of the object's runtime type is written under its own name
            /// unless it is listed, and a listed field is simply absent from the stream. The type
            /// name recorded stays the object's own type, so a plain formatter can load it.
            /// </summary>
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                foreach (FieldInfo field in FormatterServices.GetSerializableMembers(obj.GetType()).Cast<FieldInfo>())
                {
                    if (!m_Fields.Contains(field.Name))
                    {
                        info.AddValue(field.Name, field.GetValue(obj), field.FieldType);
                    }
                }
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                // Loading never goes through this surrogate, because Load builds a formatter
                // without the selector.
                throw new NotSupportedException();
            }
        }
    }
}
