/*
 * Runs the elevator's stage flow. It builds floor objects from FloorPrefab under WallParent and
 * stacks them 1000 local units apart by stage index. Coroutines then animate the elevator between
 * floors with iTween, door animations and sounds. GameClear, GameContinue and GameBackToTitle each
 * spawn the target floor, wait on the door timings, move the elevator, then destroy the old
 * CurrentFloor and make the new floor current. Every transition reads CurrentFloor, so
 * CreateDefaultFloor or an earlier transition must have set it first. Stage number, music, banners
 * and GameStatus are updated along the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StageGenerator : MonoBehaviour
{
	public FloorController FloorPrefab;
	/// <summary>
	/// The floor the elevator is at. Each transition destroys it at the end and replaces it with
	/// the floor it spawned.
	/// </summary>
	public FloorController CurrentFloor;
	public ElevatorController Elevator;
	public tk2dTextMesh FloorLabel;
	public Transform WallParent;
	/// <summary>
	/// Handed to every floor this class creates or reuses.
	/// </summary>
	public Camera _camera;

	private bool showevent = false;

	public void Start()
	{
		// Clears the floor label. CreateDefaultFloor also calls this directly.
		GameController.Instance.Stage.FloorLabel.text = string.Empty;
	}

	public void CreateDefaultFloor()
	{
		Start();

		// WallParent is emptied before the first floor goes at its local origin, which is the slot
		// for stage index 0 in the 1000-units-per-stage layout.
		this.WallParent.Clear();

		var floor = GameManager.Instantiate<FloorController>(FloorPrefab);
		floor.transform.parent = this.WallParent;
		floor.transform.localPosition = Vector3.zero;
		floor._camera = _camera;
	
		CurrentFloor = floor;
	}

	public void GameStart()
	{
		GameController.Instance.Stage.FloorLabel.text = string.Empty;
		Elevator.Controller.ClearPassword();
		// The ad object is hidden on stage 0 and shown on any other stage.
		if (StageController.Instance.CurrentStage == 0)
			Singleton<GUIGroup>.Instance.Advertisment.gameObject.SetActive(false);
		else
			Singleton<GUIGroup>.Instance.Advertisment.gameObject.SetActive(true);

		Elevator.Startup.Show();
		PlayBGM();

		GameController.Instance.Status = GameStatus.Playing;
	}

	public void GameClear()
	{
		Debug.Log("Game clear");
		// The stage 15 banner is hidden when leaving that floor. Arriving at stage 15 shows it
		// again.
		if (GameController.Instance.Stage.CurrentFloor.StageIndex == 15)
		{
			Native.Hide15StageBanner();
		}
		GameManager.Sound.StopLoopSE();
		// Status leaves Playing for the whole transition. Only the no-event path of the coroutine
		// sets it back, once the password panel is shown.
		GameController.Instance.Status = GameStatus.Initialize;

		Singleton<GUIGroup>.Instance.Advertisment.gameObject.SetActive(false);

		// 엔딩
		if (StageController.Instance.CurrentStage + 1 >= MasterDatas.Stages.Count)
		{
			// Reached when the next index would be past the last entry. For example, with 30
			// stages, clearing stage 29 gives 30 >= 30, so the ending plays and the stage is
			// neither advanced nor saved.
			Singleton<GUIGroup>.Instance.Ending.StartEnding();
			return;
		}

		// The stage is incremented and saved before the music and the coroutine start, so both
		// already see the new stage.
		StageController.Instance.CurrentStage = StageController.Instance.CurrentStage + 1;
		StageController.Instance.Save(true);
		this.PlayBGM();

		StartCoroutine(GameClearCoroutine());
	}

	public void PlayBGM()
	{
		// Picks the track by stage band: above 20 gives bgm_003, 11 to 20 gives bgm_002, 1 to 10
		// gives bgm_001, and stage 0 or below gives nothing. The LastMusic check keeps a track
		// that is already playing from restarting, e.g. going from stage 11 to 12.
		if (StageController.Instance.CurrentStage > 20)
		{
			if (GameManager.Sound.LastMusic != Musics.bgm_003)
				GameManager.Sound.PlayBGM(Musics.bgm_003);
		}
		else if (StageController.Instance.CurrentStage > 10)
		{
			if (GameManager.Sound.LastMusic != Musics.bgm_002)
				GameManager.Sound.PlayBGM(Musics.bgm_002);
		}
		else if (StageController.Instance.CurrentStage > 0)
		{
			if (GameManager.Sound.LastMusic != Musics.bgm_001)
				GameManager.Sound.PlayBGM(Musics.bgm_001);
		}
	}

	/// <summary>
	/// Plays the clear sequence. It closes the panel, shows the result and spawns the next floor.
	/// It then rides up to that floor and either shows an event message or hands control back to
	/// the player.
	/// </summary>
	private IEnumerator GameClearCoroutine()
	{
		// 엘리베이터 문 닫힘
		Elevator.Controller.Hide();
		yield return new WaitForSeconds(1f);

		// 스테이지 결과 보여줌
		Elevator.Result.Show();
		GameManager.Sound.PlaySE(Sounds.se_completed);
		yield return new WaitForSeconds(1f);

		// 다음 스테이지 생성
		var floor = GameManager.Instantiate<FloorController>(FloorPrefab);
		floor._camera = _camera;
		floor.transform.parent = WallParent;
		floor.CreateStageDatas();
		Elevator.Controller.ClearPassword();
		floor.BottomDoor.gameObject.SetActive(false);
		// Floors are stacked 1000 local units apart, so stage 7 sits at y = 7000. The elevator
		// later moves to exactly this height.
		floor.transform.localPosition = Vector3.up * (floor.StageIndex * 1000);

		yield return new WaitForSeconds(1f);
		// True when the target is less than 1500 above the elevator, i.e. one floor (1000) away;
		// the old floor's top door is then the one seen closing on arrival. Two floors apart
		// (2000) gives false, and the new floor's own bottom door plays instead.
		bool isnext = floor.transform.localPosition.y - Elevator.gameObject.transform.localPosition.y < 1500f;

		// 엘리베이터 출발
		GameManager.Sound.PlaySE(Sounds.se_dooropen);
		// Open returns its animation length, so the wait matches the door.
		yield return new WaitForSeconds(CurrentFloor.TopDoor.Open());
		GameManager.Sound.PlaySE(Sounds.se_elevator_start);
		iTween.ShakePosition(Elevator.gameObject, iTween.Hash(
				"y", 30, "islocal", true, "time", 0.5, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);

		// 다음 스테이지 도착
		Elevator.Result.Hide();
		CurrentFloor.TopDoor.gameObject.SetActive(false);
		// The move takes 2 s and the wait is 2.1 s, so the loop sound stops only after the move
		// has ended.
		iTween.MoveTo(Elevator.gameObject, iTween.Hash("y", floor.transform.localPosition.y, "islocal", true, "time", 2, "easetype", iTween.EaseType.linear));
		GameManager.Sound.PlayLoopSE(Sounds.se_elevator_move);
		yield return new WaitForSeconds(2f + 0.1f);
		GameManager.Sound.StopLoopSE();

		// 엘리베이터 도착
		GameManager.Sound.PlaySE(Sounds.se_elevator_end);
		iTween.ShakePosition(Elevator.gameObject, iTween.Hash(
				"y", 30, "islocal", true, "time", 0.5, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		// Floors are counted down from the top. With 30 stages and StageIndex 12, the label reads
		// B 18 F.
		GameController.Instance.Stage.FloorLabel.text = "B " + (MasterDatas.Stages.Count - floor.StageIndex) + " F";

		CurrentFloor.TopDoor.gameObject.SetActive(true);

		if (isnext)
		{
			// 엘리베이터 문 열림
			GameManager.Sound.PlaySE(Sounds.se_dooropen);
			yield return new WaitForSeconds(CurrentFloor.TopDoor.Close());
		}
		else
		{
			// The new floor's bottom door was disabled at creation. It is enabled, set open and
			// then closed, so the arrival shows a closing door.
			floor.BottomDoor.gameObject.SetActive(true);
			floor.BottomDoor.DefaultOpen();

			// 엘리베이터 문 열림
			GameManager.Sound.PlaySE(Sounds.se_dooropen);
			yield return new WaitForSeconds(floor.BottomDoor.Close());
		}

		// 이벤트
		if (string.IsNullOrEmpty(MasterDatas.Stages[StageController.Instance.CurrentStage].Event) == false)
		{
			Destroy(CurrentFloor.gameObject);
			CurrentFloor = floor;

			// The Event text must name a Strings member, or Enum.Parse throws. In this branch
			// Status stays Initialize and the password panel is not shown.
			var enumValue = (Strings)Enum.Parse(typeof(Strings), MasterDatas.Stages[StageController.Instance.CurrentStage].Event);
			GameController.Instance.Stage.Elevator.Event.ShowMessage(enumValue);

			// With an adjacent floor, the new floor's bottom door was never enabled above, so it
			// is turned on here.
			if (isnext)
				floor.BottomDoor.gameObject.SetActive(true);

		}
		// 이벤트가 없을 경우
		else
		{
			GameManager.Sound.PlaySE(Sounds.se_ui);

			// 암호 보여줌
			Elevator.Controller.Show();
			yield return new WaitForSeconds(1f);

			// Input resumes only after the password panel has had a second to appear.
			GameController.Instance.Status = GameStatus.Playing;

			//show stage 15
			if (floor.StageIndex == 15)
			{
				Native.Show15StageBanner();
			}

			//load sound of the stage
			if (!string.IsNullOrEmpty(MasterDatas.Stages[floor.StageIndex].Sound))
				GameManager.Sound.PlayLoopSE((Sounds)Enum.Parse(typeof(Sounds), MasterDatas.Stages[floor.StageIndex].Sound));

			// Like Event, the stage's Sound text must name an enum member when set. With an
			// adjacent floor, the new bottom door is enabled only now, just before the old floor
			// is destroyed.
			if (isnext)
				floor.BottomDoor.gameObject.SetActive(true);

			Destroy(CurrentFloor.gameObject);
			CurrentFloor = floor;
		}
	}
	/// <summary>
	/// Reverse trip to a new floor at local y 0, leaving through the current floor's bottom door.
	/// Here isnext holds when the elevator is less than 1500 above the target, e.g. from stage 1 at
	/// y 1000. It ends by clearing the label and showing the Startup panel instead of the password
	/// panel.
	/// </summary>
	public IEnumerator GameBackToTitle()
	{
		// 이전 스테이지 생성
		var floor = GameManager.Instantiate<FloorController>(FloorPrefab);
		floor._camera = _camera;
		floor.transform.parent = WallParent;
		Elevator.Controller.StopHint();
		Elevator.Controller.ClearPassword();
		Elevator.Controller.Hide();
		// The target floor's top door stays hidden during the ride. With an adjacent floor, the
		// old floor's bottom door plays the close on arrival instead.
		floor.TopDoor.gameObject.SetActive(false);
		floor.transform.localPosition = Vector3.zero;

		yield return new WaitForSeconds(1f);
		bool isnext = Elevator.gameObject.transform.localPosition.y - floor.transform.localPosition.y < 1500f;

		// 엘리베이터 출발
		GameManager.Sound.PlaySE(Sounds.se_dooropen);
		yield return new WaitForSeconds(CurrentFloor.BottomDoor.Open());
		GameManager.Sound.PlaySE(Sounds.se_elevator_start);
		iTween.ShakePosition(Elevator.gameObject, iTween.Hash(
				"y", 30, "islocal", true, "time", 0.5, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);

		//전 스테이지 도착
		CurrentFloor.BottomDoor.gameObject.SetActive(false);
		iTween.MoveTo(Elevator.gameObject, iTween.Hash("y", floor.transform.localPosition.y, "islocal", true, "time", 2, "easetype", iTween.EaseType.linear));
		GameManager.Sound.PlayLoopSE(Sounds.se_elevator_move);
		yield return new WaitForSeconds(2f + 0.1f);
		GameManager.Sound.StopLoopSE();

		//엘리베이터 도착
		GameManager.Sound.PlaySE(Sounds.se_elevator_end);
		iTween.ShakePosition(Elevator.gameObject, iTween.Hash(
				"y", 30, "islocal", true, "time", 0.5, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		GameController.Instance.Stage.FloorLabel.text = string.Empty;
		if (isnext)
		{
			CurrentFloor.BottomDoor.gameObject.SetActive(true);

			//엘리베이터 문 열림
			GameManager.Sound.PlaySE(Sounds.se_dooropen);
			yield return new WaitForSeconds(CurrentFloor.BottomDoor.Close());
		}
		else
		{
			floor.TopDoor.gameObject.SetActive(true);
			floor.TopDoor.DefaultOpen();

			GameManager.Sound.PlaySE(Sounds.se_dooropen);
			yield return new WaitForSeconds(floor.TopDoor.Close());
		}
		GameManager.Sound.PlaySE(Sounds.se_ui);

		Elevator.Startup.Show();

		if (isnext)
			floor.TopDoor.gameObject.SetActive(true);

		Destroy(CurrentFloor.gameObject);
		CurrentFloor = floor;
	}

	/// <summary>
	/// Moves to the floor for the saved CurrentStage. If that height is less than 500 above the
	/// current floor, or anywhere below it, no ride happens. For example, CurrentStage 3 with the
	/// floor at y 3000 gives 0 &lt; 500, and GameContinueStart prepares the floor in place.
	/// </summary>
	public IEnumerator GameContinue()
	{
		var floor = CurrentFloor;

		var nextpos = Vector3.up * (StageController.Instance.CurrentStage * 1000);

		if (nextpos.y - floor.transform.localPosition.y < 500f)
		{
			GameContinueStart();
			yield break;
		}

		floor = GameManager.Instantiate<FloorController>(FloorPrefab);
		floor._camera = _camera;
		floor.transform.parent = WallParent;
		floor.CreateStageDatas();
		Elevator.Startup.Hide();
		Elevator.Controller.ClearPassword();
		floor.BottomDoor.gameObject.SetActive(false);
		floor.transform.localPosition = Vector3.up * (floor.StageIndex * 1000);

		yield return new WaitForSeconds(1f);
		bool isnext = floor.transform.localPosition.y - Elevator.gameObject.transform.localPosition.y < 1500f;

		// 엘리베이터 출발
		GameManager.Sound.PlaySE(Sounds.se_dooropen);
		yield return new WaitForSeconds(CurrentFloor.TopDoor.Open());
		GameManager.Sound.PlaySE(Sounds.se_elevator_start);
		iTween.ShakePosition(Elevator.gameObject, iTween.Hash(
				"y", 30, "islocal", true, "time", 0.5, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);

		// 다음 스테이지 도착
		CurrentFloor.TopDoor.gameObject.SetActive(false);
		iTween.MoveTo(Elevator.gameObject, iTween.Hash("y", floor.transform.localPosition.y, "islocal", true, "time", 2, "easetype", iTween.EaseType.linear));
		GameManager.Sound.PlayLoopSE(Sounds.se_elevator_move);
		yield return new WaitForSeconds(2f + 0.1f);
		GameManager.Sound.StopLoopSE();

		// 엘리베이터 도착
		GameManager.Sound.PlaySE(Sounds.se_elevator_end);
		iTween.ShakePosition(Elevator.gameObject, iTween.Hash(
				"y", 30, "islocal", true, "time", 0.5, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		GameController.Instance.Stage.FloorLabel.text = "B " + (MasterDatas.Stages.Count - floor.StageIndex) + " F";

		CurrentFloor.TopDoor.gameObject.SetActive(true);

		if (isnext)
		{
			// 엘리베이터 문 열림
			GameManager.Sound.PlaySE(Sounds.se_dooropen);
			yield return new WaitForSeconds(CurrentFloor.TopDoor.Close());
		}
		else
		{
			floor.BottomDoor.gameObject.SetActive(true);
			floor.BottomDoor.DefaultOpen();

			GameManager.Sound.PlaySE(Sounds.se_dooropen);
			yield return new WaitForSeconds(floor.BottomDoor.Close());
		}
		GameManager.Sound.PlaySE(Sounds.se_ui);

		//암호 보여줌
		Elevator.Controller.Show();
		yield return new WaitForSeconds(1f);

		GameController.Instance.Status = GameStatus.Playing;

		//show stage 15
		if (floor.StageIndex == 15)
		{
			Native.Show15StageBanner();
		}

		//load sound of the stage
		if (!string.IsNullOrEmpty(MasterDatas.Stages[floor.StageIndex].Sound))
			GameManager.Sound.PlayLoopSE((Sounds)Enum.Parse(typeof(Sounds), MasterDatas.Stages[floor.StageIndex].Sound));
		if (isnext)
			floor.BottomDoor.gameObject.SetActive(true);
		Destroy(CurrentFloor.gameObject);

		CurrentFloor = floor;
	}
	/// <summary>
	/// Starts play on CurrentFloor without moving. It re-parents the floor, sets the label from
	/// StageIndex and rebuilds the stage data via CreateStageDatas. Then it clears and shows the
	/// password panel, sets Playing, and applies the stage 15 banner and any stage loop sound.
	/// </summary>
	public void GameContinueStart()
	{
		var floor = CurrentFloor;
		floor._camera = _camera;
		floor.transform.parent = WallParent;
		GameController.Instance.Stage.FloorLabel.text = "B " + (MasterDatas.Stages.Count - floor.StageIndex) + " F";

		floor.CreateStageDatas();

		Elevator.Controller.ClearPassword();

		GameManager.Sound.PlaySE(Sounds.se_ui);
		Elevator.Controller.Show();
		GameController.Instance.Status = GameStatus.Playing;

		//show stage 15
		if (floor.StageIndex == 15)
		{
			Native.Show15StageBanner();
		}

		//load sound of the stage
		if (!string.IsNullOrEmpty(MasterDatas.Stages[floor.StageIndex].Sound))
			GameManager.Sound.PlayLoopSE((Sounds)Enum.Parse(typeof(Sounds), MasterDatas.Stages[floor.StageIndex].Sound));
	}

	public void ShowEnding()
	{
		StartCoroutine(ShowEndingCoroutine());
	}

	/// <summary>
	/// Final ride after the last stage. No floor is spawned: the elevator rises 2000 units above
	/// its position over 4 s, and the last wait matches that time. CurrentFloor is neither
	/// destroyed nor replaced.
	/// </summary>
	private IEnumerator ShowEndingCoroutine()
	{
		// The password panel object is deactivated outright rather than hidden through Hide.
		Elevator.Controller.gameObject.SetActive(false);

		yield return new WaitForSeconds(1f);

		// 스테이지 결과 보여줌
		Elevator.Result.Show();
		GameManager.Sound.PlaySE(Sounds.se_completed);
		yield return new WaitForSeconds(1f);

		// 엘리베이터 출발
		GameManager.Sound.PlaySE(Sounds.se_dooropen);
		yield return new WaitForSeconds(CurrentFloor.TopDoor.Open());
		GameManager.Sound.PlaySE(Sounds.se_elevator_start);
		iTween.ShakePosition(Elevator.gameObject, iTween.Hash(
				"y", 30, "islocal", true, "time", 0.5, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);

		//다음 스테이지 도착
		CurrentFloor.TopDoor.gameObject.SetActive(false);
		iTween.MoveTo(Elevator.gameObject, iTween.Hash("y", Elevator.transform.localPosition.y + 2000, "islocal", true, "time", 4, "easetype", iTween.EaseType.linear));
		GameManager.Sound.PlayLoopSE(Sounds.se_elevator_move);
		yield return new WaitForSeconds(4f);
		GameManager.Sound.StopLoopSE();
	}
}
