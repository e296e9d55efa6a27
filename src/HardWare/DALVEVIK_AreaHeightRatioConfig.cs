/*
 * Keeps one process-wide table from ADID to area/height ratio in a static dictionary, stored as a
 * binary file at FilePath. Load replaces the table from the file and falls back to an empty table
 * on any failure. Save writes the table back. GetRatio returns 1.0 for any id not in the table.
 * FilePath must be set before Load or Save.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace BeldeVel.HardWare
{
    public class DALVEVIK_AreaHeightRatioConfig
    {
        
		private const float CONST_FLOAT_Default_Ratio = 1.0f;

		/// <summary>
		/// GetRatio, SetRatio and Save take m_SynObj around every read and write of this table.
		/// </summary>
		private static Dictionary<int, float> m_DicADIDToRatio = new Dictionary<int, float>();
        public static string FilePath
        {
            get;
            set;
        }

        private static object m_SynObj = new object();

		/// <summary>Only lets the ratio table's own types be read back from the file.</summary>
		private sealed class RatioTableBinder : SerializationBinder
		{
			private static readonly Type[] m_AllowedTypes =
			{
				typeof(Dictionary<int, float>),
				typeof(KeyValuePair<int, float>),
				typeof(KeyValuePair<int, float>[]),
				EqualityComparer<int>.Default.GetType()
			};

			/// <summary>
			/// Matches each type name in the stream against the allowed list by full name and
			/// ignores the assembly name. Any other type throws, and Load's catch turns that into
			/// an empty table.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				foreach (Type t in m_AllowedTypes)
				{
					if (string.Equals(t.FullName, typeName, StringComparison.Ordinal))
					{
						return t;
					}
				}
				throw new SerializationException("Unexpected type in ratio file: " + typeName);
			}
		}

		public static void Load()
		{
			try
			{
				// Attributes such as read-only are cleared first so that File.Open can write.
				if (File.Exists(FilePath))
				{
					File.SetAttributes(FilePath, FileAttributes.Normal);
				}

				// OpenOrCreate makes a missing file empty. Deserializing an empty stream throws,
				// which leaves an empty table.
				using (FileStream fs = File.Open(FilePath, FileMode.OpenOrCreate))
				{
					IFormatter f = new BinaryFormatter();
					f.Binder = new RatioTableBinder();
					m_DicADIDToRatio = (Dictionary<int, float>)f.Deserialize(fs);
					fs.Close();
				}
			}
			catch (Exception)
			{
				m_DicADIDToRatio = new Dictionary<int, float>();
			}
		}

		public static void Save()
		{
			// Every error is swallowed, so Save returns normally whether or not the file was
			// written.
			try
			{
				if (File.Exists(FilePath))
				{
					File.SetAttributes(FilePath, FileAttributes.Normal);
				}

				using (FileStream fs = File.Open(FilePath, FileMode.OpenOrCreate))
				{
					IFormatter f = new BinaryFormatter();
					lock (m_SynObj)
					{
						f.Serialize(fs, m_DicADIDToRatio);
					}
					fs.Close();
				}
			}
			catch (Exception)
			{
				
			}
		}

        public static float GetRatio(int adid)
        {
            lock (m_SynObj)
            {
                if (m_DicADIDToRatio.ContainsKey(adid))
                {
                    return m_DicADIDToRatio[adid];
                }
                else
                {
                    return CONST_FLOAT_Default_Ratio;
                }
            }
        }

        public static void SetRatio(int adid, float ratio)
        {
            // A zero or negative ratio is stored as the default 1.0.
            if (ratio <= 0)
            {
                ratio = CONST_FLOAT_Default_Ratio;
            }
            lock (m_SynObj)
            {
                m_DicADIDToRatio[adid] = ratio;
            }
        }

    }
}
