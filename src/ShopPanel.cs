/*
 * Shop screen that fills each button label with a store price on show and requests a purchase by
 * product id on tap; closing it shows the elevator controller.
 */
using UnityEngine;

public class ShopPanel : Panel {
    public Button[] Buttons;

    protected override void OnPanelShowing () {
        base.OnPanelShowing ();

        foreach (var button in this.Buttons) {
            var price = Native.RequestPurchaseProductPrice (button.Tag.name);

            // The button's Tag object name is the product id; an empty price keeps the label
            // already on the button.
            if (!string.IsNullOrEmpty (price)) {
                button.GetComponentInChildren<tk2dTextMesh>().text = price;
            }
        }
    }

    public void Buy (Button button) {
        Native.RequestPurchase (button.Tag.name);
    }

    protected override void OnPanelHideing () {
        base.OnPanelHideing ();
        GameController.Instance.Stage.Elevator.Controller.Show ();
    }
}
