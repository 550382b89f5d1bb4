/*
 * Drives the password pad on a floor. It reads each Number widget into a string and compares it
 * with the stage answer, then either clears the stage or flashes the floor's warning light.
 * Coin-paid hints reveal single digits of the same answer, and the other buttons switch the
 * elevator's visible panel or the native banner.
 */
using System;

using UnityEngine;

using GalteNix_NativeUtils;

/// <summary>
/// パスワード入力パネル
/// </summary>
public class ControllerPanel : StartupPanel
{
    public void ClearPassword()
    {
        foreach (var number in Numbers)
        {
            number.Reset();
        }
    }

    public void ShowStartup()
    {
        // The coroutine runs on the Stage component, so its lifetime follows that object rather
        // than this panel.
        GameController.Instance.Stage.StartCoroutine(GameController.Instance.Stage.GameBackToTitle());
    }

    public void CheckPassword()
    {
        var password = string.Empty;

        foreach (var number in Numbers)
        {
            // Any digit still mid-change aborts the check with no result, so there is neither a
            // clear nor a warning.
            if (number.changing)
            {
                return;
            }

            // Digits are joined in Numbers order, so 1, 2, 0, 5 gives "1205".
            password += number.GetNumber().ToString();
        }

        Debug.Log("User Password is:" + password);

        if (this.GetPassword() == password)
        {
            GameController.Instance.Stage.GameClear();
        }
        else
        {
            GameController.Instance.Stage.CurrentFloor.ShowWarningLight();
        }
    }

    public string GetPassword()
    {
        // Stage index 2 ignores the stored Answer: its password is the current month and day as
        // four digits, so it changes every day.
        if (GameController.Instance.Stage.CurrentFloor.StageIndex == 2)
        {
            return System.DateTime.Now.ToString("MMdd");
        }
        return MasterDatas.Stages[GameController.Instance.Stage.CurrentFloor.StageIndex].Answer;
    }


    public void ShowBanner()
    {
        Native.Show15StageBanner();
    }

    public void HideBanner()
    {
        Native.Hide15StageBanner();
    }

    /// <summary>
    /// Each hint costs 5 coins, spent and saved only for a digit that is not yet revealed.
    /// </summary>
    public void Number(Button button)
    {
        if (PlayerDatas.Instance.Coin >= 5)
        {
            var number = button.Tag.GetComponent<Number>();
            if (!number.IsHinted)
            {
                PlayerDatas.Instance.Coin -= 5;
                PlayerDatas.Instance.Save(true);

                var password = GetPassword();
                // Each answer character must be a decimal digit, or Convert.ToInt32 throws.
                // number.Index selects which character is revealed.
                var result = password[number.Index].ToString();
                number.SetNumber(Convert.ToInt32(result));
                number.IsHinted = true;
                number.EndHint();
                Hint();
                GameManager.Sound.PlaySE(Sounds.se_hint);
            }
        }
        else
        {
            // With too few coins, a yes/no box offers to open the shop instead.
            var result = GameController.Instance.Stage.Elevator.MessageBox.ShowShared(Localize.Format(Strings.LK_BUY_STAR), DialogButtons.YesNo);
            result.Callback = (b) =>
            {
                if (b == DialogButtons.Yes)
                {
                    //コイン確保
                    this.Shop();
                }
            };
        }
    }

    public override void NumberChange(Number number, int seed)
    {
        if (GameController.Instance.Status != GameStatus.Playing)
        {
            return;
        }
        // Input is ignored outside Playing, so the pad can't change during Initialize or after a
        // clear.
        number.SetNumber(number.GetNumber() + seed);
    }

    public void Setting()
    {
        GameController.Instance.Stage.Elevator.Controller.Hide();
        GameController.Instance.Stage.Elevator.Setting.Show();
    }

    public void Shop()
    {
        GameController.Instance.Stage.Elevator.Controller.Hide();
        GameController.Instance.Stage.Elevator.Shop.Show();
    }

    public void DebugInfo()
    {
        var password = GetPassword();
        // Reads the first four answer characters; a shorter answer throws
        // IndexOutOfRangeException.
        Numbers[0].SetNumber(Convert.ToInt32(password[0].ToString()));
        Numbers[1].SetNumber(Convert.ToInt32(password[1].ToString()));
        Numbers[2].SetNumber(Convert.ToInt32(password[2].ToString()));
        Numbers[3].SetNumber(Convert.ToInt32(password[3].ToString()));
    }

    public void Hint()
    {
        foreach (var item in Numbers)
        {
            // Flips each widget: one not in hint mode starts it, and one already in it ends it.
            if (!item.IsHint)
            {
                item.StartHint();
            }
            else
            {
                item.EndHint();
            }
        }
    }

    public void UseHint()
    {
    }

    public void Share()
    {
        GameController.Instance.Stage.Elevator.Controller.Hide();
        GameController.Instance.Stage.Elevator.Share.Show();
    }
}
