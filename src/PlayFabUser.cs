/*
 * Fills one row of a user list from either of two user types. The WeaponUser overload shows the
 * number, the name, and either the decoded password or a fixed note when there is none. It wires
 * no click. The Users.User overload keeps the user, leaves the third column blank, and wires the
 * button so a click passes that user to AppController for editing.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;
using PlayFab;
using Newtonsoft.Json;
using Users;

public class PlayFabUser : MonoBehaviour
{
    public Text ReportNo;
    public Text ReportTitle;
    public Text ReportScore;
    public Button ReportDetail;
    public Image Background;
    public Sprite bgOrangeImage;
    PlayFabManager.WeaponUser user;
    Users.User userToEdit;
    // Use this for initialization
    void Start()
    {

    }


    public void Setup(int reportNo, PlayFabManager.WeaponUser r)
    {
        if (reportNo % 2 != 0)
        {
            Background.overrideSprite = bgOrangeImage;
        }
        user = r;
        ReportNo.text =user.number;
        ReportTitle.text = user.name;
        // Both null and "" count as no password, so Base64Decode only ever sees a non-empty value.
        if (string.IsNullOrEmpty(user.password))
        {
            ReportScore.text = "No Password";
        }
        else
        {
            ReportScore.text = PlayFabManager.Base64Decode (user.password);
        }
    }

    public void Setup(int reportNo, Users.User r)
    {
        if (reportNo % 2 != 0)
        {
            Background.overrideSprite = bgOrangeImage;
        }
        userToEdit = r;
        ReportNo.text = r.id;
        ReportTitle.text = r.name;
        ReportScore.text = string.Empty;

        ReportDetail.onClick.AddListener(() =>
        {
            OnEdit();
        });
    }

    void OnEdit()
    {
        // If Setup was given a null user, the click does nothing instead of forwarding null to
        // AppController.
        if (userToEdit == null)
        {
            return;
        }
        AppController.instance.OnUserEdit(userToEdit);
    }
}
