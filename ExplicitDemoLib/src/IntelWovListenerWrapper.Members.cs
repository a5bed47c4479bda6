/*
 * The listener wrapper's calls: each forwards to the driver's native listener interface that
 * m_listener points to and turns a failing HRESULT into an exception.
 */
using System;
using System.Runtime.InteropServices;

public partial class IntelWovListenerWrapper
{
	/// <summary>
	/// A failing Create throws from Check before m_listener is set, so it stays null and Listener
	/// refuses every later call.
	/// </summary>
	public unsafe IntelWovListenerWrapper()
	{
		IIntelWovListener* listener;
		Check(IIntelWovListener.Create(out listener));
		m_listener = listener;
	}

	~IntelWovListenerWrapper()
	{
		// Runs on the finalizer thread unless Dispose suppressed it; a listener that is already
		// released is left alone.
		Dispose(false);
	}

	private static int Check(int _hr)
	{
		// Throws only for negative HRESULTs; positive success codes pass through unchanged.
		if (_hr < 0)
			Marshal.ThrowExceptionForHR(_hr);
		return _hr;
	}

	private unsafe IIntelWovListener* Listener
	{
		get
		{
			if (m_listener == null)
				throw new ObjectDisposedException(nameof(IntelWovListenerWrapper));
			return m_listener;
		}
	}

	public unsafe void ReleaseListener()
	{
		if (m_listener != null)
		{
			m_listener->Release();
			// Nulling the pointer turns further ReleaseListener calls into no-ops and makes later
			// calls throw ObjectDisposedException.
			m_listener = null;
		}
	}

	public unsafe eCalrinoPowerModeTypeWrapper LGetSupportedPowerMode()
	{
		int mode;
		Check(Listener->GetSupportedPowerMode(out mode));
		// The native int is cast without a range check, so a value with no named member still
		// comes back as that number.
		return (eCalrinoPowerModeTypeWrapper)mode;
	}

	public unsafe void LStart(uint _pid)
	{
		Check(Listener->Start(_pid));
	}

	public unsafe void LStop(uint _pid)
	{
		Check(Listener->Stop(_pid));
	}

	public unsafe void LCreateStream(uint _pid, string _file, uint _channels, eCalrinoSpeechModeWrapper _mode, bool _enablePreprocessing)
	{
		// The mode is passed to the native call as its underlying int value.
		Check(Listener->CreateStream(_pid, _file, _channels, (int)_mode, _enablePreprocessing));
	}

	public unsafe IntPtr LWaitHandle(uint _pid)
	{
		IntPtr handle;
		// Throws before returning if the native call fails, so a returned handle always comes from
		// a successful call.
		Check(Listener->WaitHandle(_pid, out handle));
		return handle;
	}

	public unsafe void LDestroyStream(uint _pid)
	{
		Check(Listener->DestroyStream(_pid));
	}

	public unsafe void LCfg(bool _stopStreamingOnWup, uint _kpdSensitivity, uint _svSensitivity, string _grammarFilePath, string _netFilePath)
	{
		Check(Listener->Configure(_stopStreamingOnWup, _kpdSensitivity, _svSensitivity, _grammarFilePath, _netFilePath));
	}

	public unsafe void LCloseAllSessions()
	{
		Check(Listener->CloseAllSessions());
	}

	public unsafe void LQueryMetadata(uint _pid, ref uint _onsetBufferFrames, ref uint _phraseFrames, ref bool _bufferWarning, ref ushort _keyPhraseId, ref ushort _svScore)
	{
		Check(Listener->QueryMetadata(_pid, out _onsetBufferFrames, out _phraseFrames, out _bufferWarning, out _keyPhraseId, out _svScore));
	}

	public unsafe void LQuerySpeechMode(uint _pid, ref eCalrinoSpeechModeWrapper _mode)
	{
		int mode;
		Check(Listener->QuerySpeechMode(_pid, out mode));
		// As with the power mode, any int the driver returns is cast straight into the enum.
		_mode = (eCalrinoSpeechModeWrapper)mode;
	}

	public unsafe void LSavePpConfigurationBlob()
	{
		Check(Listener->SavePpConfigurationBlob());
	}

	public unsafe void LQueryNotif(uint _pid, ref int _notificationType)
	{
		Check(Listener->QueryNotif(_pid, out _notificationType));
	}

	public unsafe void LOpenStream(uint _pid)
	{
		Check(Listener->OpenStream(_pid));
	}

	public unsafe void LRead(uint _pid, ref double _performance)
	{
		Check(Listener->Read(_pid, out _performance));
	}

	public unsafe void LPassOrientationData(int _simpleOrientation, bool _isSimpleOnly, float _pitch, float _roll)
	{
		Check(Listener->PassOrientationData(_simpleOrientation, _isSimpleOnly, _pitch, _roll));
	}
}
