/*
 * The control wrapper's calls: each forwards to the driver's native control interface that
 * m_control points to and turns a failing HRESULT into an exception.
 */
using System;
using System.Runtime.InteropServices;

namespace ExplicitDemoLib
{
	public partial class IntelWovControlWrapper
	{
		/// <summary>
		/// If Create fails, Check throws before m_control is set, so the pointer stays null and
		/// Control rejects any later call.
		/// </summary>
		public unsafe IntelWovControlWrapper()
		{
			IIntelWovControl* control;
			Check(IIntelWovControl.Create(out control));
			m_control = control;
		}

		~IntelWovControlWrapper()
		{
			// Runs on the finalizer thread; ReleaseControl does nothing here when Dispose already
			// ran.
			Dispose(false);
		}

		private static int Check(int _hr)
		{
			// Only negative HRESULTs throw. Success codes above zero, such as S_FALSE (1), are
			// returned so callers can tell them apart from S_OK.
			if (_hr < 0)
				Marshal.ThrowExceptionForHR(_hr);
			return _hr;
		}

		private unsafe IIntelWovControl* Control
		{
			get
			{
				// ReleaseControl sets the pointer to null, so every call after release throws
				// ObjectDisposedException.
				if (m_control == null)
					throw new ObjectDisposedException(nameof(IntelWovControlWrapper));
				return m_control;
			}
		}

		public unsafe void ReleaseControl()
		{
			if (m_control != null)
			{
				m_control->Release();
				// Clearing the pointer turns repeated calls into no-ops, so the native object is
				// released only once.
				m_control = null;
			}
		}

		public unsafe void LoadPpApiDll(string _dllName)
		{
			Check(Control->LoadPpApiDll(_dllName));
		}

		/// <summary>False when no audio endpoint supports wake on voice.</summary>
		public unsafe bool InitializeKsControl()
		{
			// A positive success code gives false: with 1 returned, Check passes it and the
			// comparison with 0 fails.
			return Check(Control->InitializeKsControl()) == 0;
		}

		public unsafe void UnloadKsControl()
		{
			Check(Control->UnloadKsControl());
		}

		public unsafe void SetWOVMasterEnable(bool _enable, bool _persist)
		{
			Check(Control->SetWOVMasterEnable(_enable, _persist));
		}

		public unsafe void SetConfiguration(uint _kpdSensitivity, uint _svSensitivity, string _recogObjPath, string _searchObjPath)
		{
			Check(Control->SetConfiguration(_kpdSensitivity, _svSensitivity, _recogObjPath, _searchObjPath));
		}

		/// <summary>False while the endpoint is not active.</summary>
		public unsafe bool GetKsStatus(ref bool _enabled, ref bool _preprocessing, ref uint _micChannels, ref uint _referenceChannels, ref uint _micCoordArrayLen)
		{
			return Check(Control->GetKsStatus(out _enabled, out _preprocessing, out _micChannels, out _referenceChannels, out _micCoordArrayLen)) == 0;
		}

		/// <summary>
		/// Fills the geometry and as many coordinates as _geometry.KsMicCoord holds; its
		/// usNumberOfMicrophones becomes the endpoint's count. False when the driver can't answer.
		/// </summary>
		public unsafe bool GetMicArray(IntelKsAudioMicArrayGeometryWrapper _geometry)
		{
			// With a null KsMicCoord the capacity is 0, and only the header fields are filled.
			int capacity = _geometry.KsMicCoord == null ? 0 : _geometry.KsMicCoord.Length;
			var coordinates = new WovDevice.MicCoordinates[capacity];
			int hr = Control->GetMicArray(out _geometry.usVersion, out _geometry.usMicArrayType,
				out _geometry.wHorizontalAngleBegin, out _geometry.wHorizontalAngleEnd,
				out _geometry.wVerticalAngleBegin, out _geometry.wVerticalAngleEnd,
				out _geometry.usFrequencyBandLo, out _geometry.usFrequencyBandHi,
				out _geometry.usNumberOfMicrophones, coordinates);
			// Unlike the other calls, any HRESULT other than 0, positive or negative, gives false
			// here instead of throwing.
			if (hr != 0)
				return false;
			// Copies the smaller of capacity and reported count. With room for 4 and 6 microphones
			// reported, 4 entries are filled while usNumberOfMicrophones stays 6. With 2 reported,
			// entries 2 and 3 keep their old contents.
			for (int i = 0; i < Math.Min(capacity, (int)_geometry.usNumberOfMicrophones); i++)
			{
				// Missing wrapper entries are created in place, so the caller's array ends up
				// holding them.
				var c = _geometry.KsMicCoord[i] ?? (_geometry.KsMicCoord[i] = new IntelKSAudioMicCoordinatesWrapper());
				c.usType = coordinates[i].usType;
				c.wXCoord = coordinates[i].wXCoord;
				c.wYCoord = coordinates[i].wYCoord;
				c.wZCoord = coordinates[i].wZCoord;
				c.wVerticalAngle = coordinates[i].wVerticalAngle;
				c.wHorizontalAngle = coordinates[i].wHorizontalAngle;
			}
			return true;
		}

		public unsafe void LoadKsPipeline(uint _micChannels, uint _referenceChannels, eCalrinoSpeechModeWrapper _mode, bool _preprocessed, uint _micCoordArrayLen, ref bool _usesPpDll)
		{
			Check(Control->LoadKsPipeline(_micChannels, _referenceChannels, (int)_mode, _preprocessed, _micCoordArrayLen, out _usesPpDll));
		}

		public unsafe void SetPpConfigurationBlobPath(string _configurationFile, string _outputFile)
		{
			Check(Control->SetPpConfigurationBlobPath(_configurationFile, _outputFile));
		}

		public unsafe void CreateKsStream(uint _pid, eCalrinoSpeechModeWrapper _mode)
		{
			Check(Control->CreateKsStream(_pid, (int)_mode));
		}

		public unsafe void StartStream(uint _pid, eCalrinoSpeechModeWrapper _mode)
		{
			Check(Control->StartStream(_pid, (int)_mode));
		}

		public unsafe void StopKsStream(eCalrinoSpeechModeWrapper _mode)
		{
			Check(Control->StopKsStream((int)_mode));
		}

		/// <summary>
		/// Returns the handle exactly as the native call gives it; no HRESULT is checked.
		/// </summary>
		public unsafe IntPtr WovConfigWaitHandle()
		{
			return Control->WovConfigWaitHandle();
		}

		public unsafe IntPtr PpModuleWaitHandle()
		{
			return Control->PpModuleWaitHandle();
		}

		public unsafe bool IsWOVEnabled()
		{
			bool enabled;
			Check(Control->IsWOVEnabled(out enabled));
			return enabled;
		}

		public unsafe void GetConfiguration(ref bool _enabled, ref uint _maxWupDataSize)
		{
			Check(Control->GetConfiguration(out _enabled, out _maxWupDataSize));
		}
	}
}
