// Stand-in for AlienFXManagedWrapper (Alienware LightFX): no AlienFX device is available, so LFX_Initialize fails and the lights are never set.
using System.Text;

namespace AlienFXManagedWrapper
{
	public enum LFX_Result
	{
		LFX_Success,
		LFX_Error_NoInit,
		LFX_Error_NoDevs
	}

	public enum LFX_DeviceType
	{
	}

	public enum LFX_Position
	{
	}

	public struct LFX_ColorStruct
	{
		public byte red;

		public byte green;

		public byte blue;

		public byte brightness;
	}

	public interface ILightFXController
	{
		LFX_Result LFX_Initialize();

		LFX_Result LFX_Reset();

		LFX_Result LFX_Release();

		LFX_Result LFX_Update();

		LFX_Result LFX_Light(LFX_Position position, uint color);

		LFX_Result LFX_GetNumDevices(out uint numDevices);

		LFX_Result LFX_GetDeviceDescription(uint devIndex, StringBuilder devDesc, uint devDescSize, ref LFX_DeviceType devType);

		LFX_Result LFX_GetNumLights(uint devIndex, ref uint numLights);
	}

	public class LightFXController : ILightFXController
	{
		/// <summary>
		/// Every method returns a fixed result and reaches no hardware, whereas the real wrapper
		/// calls the LightFX library; here, initializing always reports no devices.
		/// </summary>
		public LFX_Result LFX_Initialize()
		{
			return LFX_Result.LFX_Error_NoDevs;
		}

		public LFX_Result LFX_Reset()
		{
			return LFX_Result.LFX_Error_NoInit;
		}

		public LFX_Result LFX_Release()
		{
			return LFX_Result.LFX_Success;
		}

		public LFX_Result LFX_Update()
		{
			return LFX_Result.LFX_Error_NoInit;
		}

		public LFX_Result LFX_Light(LFX_Position position, uint color)
		{
			return LFX_Result.LFX_Error_NoInit;
		}

		public LFX_Result LFX_GetNumDevices(out uint numDevices)
		{
			numDevices = 0;
			return LFX_Result.LFX_Error_NoDevs;
		}

		public LFX_Result LFX_GetDeviceDescription(uint devIndex, StringBuilder devDesc, uint devDescSize, ref LFX_DeviceType devType)
		{
			return LFX_Result.LFX_Error_NoDevs;
		}

		public LFX_Result LFX_GetNumLights(uint devIndex, ref uint numLights)
		{
			numLights = 0;
			return LFX_Result.LFX_Error_NoDevs;
		}
	}
}
