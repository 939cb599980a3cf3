/*
 * Forwards button clicks to the shared Constant.instance object, and on start makes three insert
 * calls on it with fixed arguments.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyButtonClick : MonoBehaviour
{
    void Start()
    {
        Constant.instance.openInsert(2);
        Constant.instance.openInsertOP(0);
        Constant.instance.openInsertVO(1);
    }

    // Update is called once per frame
    void Update()
    {
 
    }

    /// <summary>
    /// Public and parameterless, so it can be wired to a Button's OnClick in the inspector.
    /// </summary>
    public void onExitClick() {
        Constant.instance.exit();
    }

    public void onJumpGameClick() {
        Constant.instance.jumpGame();
    }

    public void onYSClick()
    {
        Constant.instance.clickYS();
    }
}
