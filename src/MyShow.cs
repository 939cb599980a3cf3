/*
 * Decides at start whether its GameObject should be visible. The object is hidden first, then
 * shown only when the inspector-set curqudao string matches a case whose condition holds against
 * Constant.ShowVideo or Constant.instance.qudao. An unmatched curqudao leaves the object hidden.
 * For kefu, it also sets a child Text label that depends on qudao.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyShow : MonoBehaviour
{
    public string curqudao;

    // Start is called before the first frame update
    void Start()
    {
        // Hiding first makes each case opt-in: the object stays hidden unless its branch activates
        // it.
        gameObject.SetActive(false);
        switch (curqudao)
        {
            case "video":           //视频广告
                if (Constant.ShowVideo)
                    gameObject.SetActive(true);
                break;

            case "libao":               //礼包图标
                if (Constant.instance.qudao == Constant.QuDaoType.HUAWEI)
                    gameObject.SetActive(true);
                break;

            case "moregame":            //更多游戏图标
                if (Constant.instance.qudao == Constant.QuDaoType.OPPO)
                    gameObject.SetActive(true);
                break;
            
            case "close":               //关闭游戏
                // close, yinsi and gonggao share one rule: shown for every qudao except one.
                if (Constant.instance.qudao != Constant.QuDaoType.HUAWEI)
                    gameObject.SetActive(true);
                break;

            case "yinsi":               //隐私
                if (Constant.instance.qudao != Constant.QuDaoType.HUAWEI)
                    gameObject.SetActive(true);
                break;

            case "gonggao":               //公告
                if (Constant.instance.qudao != Constant.QuDaoType.HUAWEI)
                    gameObject.SetActive(true);
                break;

            case "kefu":
                if (Constant.instance.qudao == Constant.QuDaoType.VIVO)
                {
                    gameObject.SetActive(true);
                    // By default GetComponentInChildren skips inactive objects, so activating the
                    // object on the line above comes first.
                    gameObject.GetComponentInChildren<Text>().text = "客服QQ：100000001";
                }
                if (Constant.instance.qudao == Constant.QuDaoType.OPPO)
                {
                    gameObject.SetActive(true);
                    gameObject.GetComponentInChildren<Text>().text = "客服QQ：100000002";
                }
                break;
        }


 
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
