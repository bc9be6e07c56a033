/*
 * Declares the row-choice and reading callbacks and the contracts for pumps, programmed
 * temperature, programmed wavelength and thermostats; SamplerPage calls a ChooseSampleRow with the
 * Injection of the row it selects.
 */
using System;
using System.Windows.Forms;

namespace HardCtrl {
	public delegate void ChooseSampleRow(Injection injection);
	public delegate void GetRI(int insCtrlN, float value);

	public enum DtcrMode { Single, Program }

	public interface IPump {
		float FlowRate { get; }
		float Press { get; }
		float Total { get; set; }
		void OnShowInstruWin();
		void Set(int insCtrlN, GetRI onGetRI);
		void StartStop(byte status);
	}

	public interface IProgTemp {
		void Set(int insCtrlN, GetRI onGetRI);
	}

	public interface IProgWave {
		DtcrMode DtcrMode { get; }
		float pwTotalTime { get;/*程控控件加载后确定*/ }
		float pwCurWave(float time);
	}

	public interface IThermostat {
		void Set(int insCtrlN, GetRI onGetRI);
		void set_strs(byte i, string str);
	}
}
