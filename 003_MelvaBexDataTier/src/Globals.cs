/*
 * Reads the Trace app setting once; a missing setting gives false, and an unparsable one is caught
 * and also gives false.
 */
using System;
using System.Configuration;

namespace MelvaBex.DataTier
{
	class Globals
	{
		private static bool m_Trace;
		public static bool Trace 
		{
			get { return m_Trace; }
		}

		static Globals()
		{
			try
			{
				m_Trace = Convert.ToBoolean(ConfigurationSettings.AppSettings["Trace"]);
			}
			catch
			{
				m_Trace = false;
			}
		}
	}
}
