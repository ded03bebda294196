/*
 * Two record types, both deriving from DataManagerItemBase, hold plain public fields. One holds an
 * ID, a point index, an RPM range and eight octave values; the other holds a data-version string.
 * In each, CopyFrom overwrites every field with the values from a non-null instance of the same
 * type.
 */
using System.Xml.Serialization;

using SharedFunctions;
namespace DataManager
{
public class SoundCorrectionFactorsItem: DataManagerItemBase
{
	public int m_FanID;
	public int m_soundPoint;
	public float m_MaxRPM;
	public float m_MinRPM;
	public float m_Octave1;
	public float m_Octave2;
	public float m_Octave3;
	public float m_Octave4;
	public float m_Octave5;
	public float m_Octave6;
	public float m_Octave7;
	public float m_Octave8;
	/// <summary>
	/// Because this method uses new rather than override, calling Dispose through a
	/// SoundCorrectionFactorsItem reference runs this empty body, while a DataManagerItemBase
	/// reference still runs the base method.
	/// </summary>
	public new void Dispose()
	{
	}

	public void CopyFrom(SoundCorrectionFactorsItem rhs)
	{
		m_FanID		= rhs.m_FanID;
		m_soundPoint = rhs.m_soundPoint;
		m_MaxRPM	= rhs.m_MaxRPM;
		m_MinRPM = rhs.m_MinRPM;
		m_Octave1	= rhs.m_Octave1;
		m_Octave2	= rhs.m_Octave2;
		m_Octave3	= rhs.m_Octave3;
		m_Octave4	= rhs.m_Octave4;
		m_Octave5	= rhs.m_Octave5;
		m_Octave6	= rhs.m_Octave6;
		m_Octave7	= rhs.m_Octave7;
		m_Octave8	=rhs.m_Octave8;
	}
}
public class VersionItem: DataManagerItemBase
{
	public string m_DataVersion;
	public new void Dispose()
	{
		base.Dispose();
	}

	public  void CopyFrom(VersionItem rhs)
	{
		m_DataVersion	= rhs.m_DataVersion;
	}
}

}
