/*
 * Shows one player's card in the game info panel. init fills the head photo, name and team border
 * from the player's role info and from the team-index table in GlobalController.gameInfo. The
 * other methods toggle the trusteeship badge, tint the head photo when the player goes offline,
 * and pass buff calls straight to buffController. Setting IsCurrent shows the flare border and
 * restarts its fade, and Start makes that fade run back and forth by reversing the tween each time
 * it finishes.
 */
using UnityEngine;

public class GamePlayerInfoItem : MonoBehaviour
{

    public UILabel label_name;
    public UISprite sprite_headphoto;
    public UISprite sprite_trusteeship;
    public UISprite sprite_teamborder;
    public UISprite sprite_flareborder;
    public TweenAlpha ta;
    public RolePlayerInfo roleInfo;
    public GameInfoController gameInfoController;
    GameManager gameManager;
    public GameManager MGameManager
    {
        get
        {
            if (gameManager == null)
            {
                gameManager = Utils.getGameManager();
            }
            return gameManager;
        }
    }

    public BuffController buffController;
    public int order;
    TcpLabCommon.MSGType msgType;
    string timeoutId;
    int circle;
    public int teamIndex;
    bool isCurrent;
    public bool IsCurrent
    {
        get
        {
            return isCurrent;
        }
        set
        {
            isCurrent = value;
            // The tween is reset before it plays, so each time IsCurrent is set true the pulse
            // starts from its first alpha, not from where an earlier pulse stopped.
            if (isCurrent)
            {
                sprite_flareborder.gameObject.SetActive(true);
                ta.ResetToBeginning();
                ta.PlayForward();
            }
            else
            {
                sprite_flareborder.gameObject.SetActive(false);
            }
        }
    }

    private void Start()
    {
        // Registered once. Comparing the border's alpha with the tween's target picks the next
        // direction: a finished forward run plays in reverse, and a finished reverse run plays
        // forward again.
        ta.AddOnFinished(() =>
        {
            if (sprite_flareborder.alpha == ta.to)
            {
                ta.PlayReverse();
            }
            else
            {
                ta.PlayForward();
            }
        });
    }

    public void init(RolePlayerInfo roleInfo)
    {


        this.roleInfo = roleInfo;
        sprite_headphoto.spriteName = roleInfo.RoleID;
        // Throws KeyNotFoundException if the player id has no team entry. The index also picks the
        // border sprite, so team 2 uses the sprite named team2.
        teamIndex = GlobalController.gameInfo.Dic_teamindex[roleInfo.PlayerID];
        sprite_teamborder.spriteName = "team" + teamIndex;
        label_name.text = roleInfo.Name;
    }

    public void updateTrusteeship(bool isTrusteeship)
    {
        sprite_trusteeship.gameObject.SetActive(isTrusteeship);
    }

    public void roleOffLine()
    {
        sprite_headphoto.color = Color.cyan;
    }

    public void addABuff(string buffId, string ownerId, int bornCircle)
    {
        buffController.addABuff(buffId, ownerId, bornCircle);
    }

    public void removeABuff(string buffId, string ownerId)
    {
        buffController.removeABuff(buffId, ownerId);
    }

    public bool hasBuff(string buffId)
    {
        return buffController.hasBuff(buffId);
    }

    public void updateBuff(int curcircle)
    {
        buffController.updateBuff(curcircle);
    }

    public void activeBuff()
    {
        buffController.activeBuff();
    }
}
