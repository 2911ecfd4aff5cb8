using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RoundTests
{
	// The main menu's part: the round starts from 2_MainMenu with the chosen items and power-ups.
	static Play Round(string hook = "NewbiePick", string joy = "NewJoy", string box = "NewBox", bool bomb = false, bool timer = false)
	{
		Play p = new Play();
		p.Boot();
		p.Do("wait 3");
		BlackBox.curCrainID = hook;
		BlackBox.curJoystickID = joy;
		BlackBox.curBoxID = box;
		BlackBox.BombisOn = bomb;
		BlackBox.TimmerisOn = timer;
		p.Do("load 3_MainGame", "wait 3");
		return p;
	}

	[Fact]
	public void SetUpBuildsTheChosenItemsShowsTheOrderListSpawnsDollsAndRunsTheTimer()
	{
		using (Play p = Round(hook: "IronClaw", joy: "JogMaster", box: "RoundBox", timer: true))
		{
			Hook_Starter hook = UnityEngine.Object.FindObjectOfType<Hook_Starter>();
			Assert.Equal("IronClaw", hook.sethookname);
			Assert.Equal(4050, GameObject.Find("SideHook").hingeJoint.spring.spring);
			Assert.Equal("JogMaster", UnityEngine.Object.FindObjectOfType<JoyStick_Starter>().setjoyname);
			Assert.True(Main_Ctrl.jogshuttle_enable && Main_Ctrl.autostop_enable && Main_Ctrl.maincrtl_boxtopview_enable);
			Assert.Equal("Catcher3D", UnityEngine.Object.FindObjectOfType<BG_Starter>().bgname);
			Assert.InRange(UnityEngine.Object.FindObjectsOfType(typeof(Doll_Script)).Length, 10, 11);
			string texts = p.Do("touch OpenOrderListButton", "texts");
			Assert.Contains("OrderListMissionNumText: Mission No. 1", texts);
			Assert.Contains("ordernametext: Tuna Boy", texts);
			int time = 90 + BlackBox.TimmerAddTime;
			Assert.Contains("UI_Timmer_Sc: " + time / 60 + ":" + (time % 60).ToString("D2"), texts);
			p.Do("wait 3", "drag joystickhandle 0 0", "wait 2");
			Assert.Contains("UI_Timmer_Sc: " + time / 60 + ":" + (time % 60 - 2).ToString("D2"), p.Do("texts"));
			Assert.Empty(Engine.errors);
		}
	}
}
