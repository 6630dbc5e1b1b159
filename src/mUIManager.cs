/*
 * Start requests the MainUI state through SetUIState, which switches over the MainUI, ShopUI and
 * GameUI cases. The panels dictionary maps each state to its object.
 */
using System.Collections.Generic;
using UnityEngine;

public class mUIManager : MonoBehaviour
{
    public Dictionary<UIState, GameObject> panels = new Dictionary<UIState, GameObject>();

    public UIState currentUIState;

    void Start()
    {
        SetUIState(UIState.MainUI);
    }


    void Update()
    {

    }

    public void SetUIState(UIState us)
    {
        switch (us)
        {
            case UIState.MainUI:
                break;
            case UIState.ShopUI:
                break;
            case UIState.GameUI:
                break;
        }


    }

    public void GameStartAction()
    {

    }
}
