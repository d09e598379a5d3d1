/*
 * Keeps the rating prompt's state in PlayerPrefs. showRatingPanel shows the panel only after
 * enough logins, and never once the player has rated or declined for good. A postponed prompt
 * stays hidden while getLeftDay on the stored date returns 0. The three button handlers record the
 * choice and hide the panel.
 */
using UnityEngine;
using System;
    public class RatingController : MonoBehaviour 
	{

        public UIPanel panel_rating;

        public void goRating()
        {
            // Marks the prompt as answered, opens the store page and reports the rating to the
            // server.
            PlayerPrefs.SetString(Flag.isRatingBefore, Flag.yes);
            Utils.toAppstoreURL();
            MSGSend.sendMSGRating();
            hideRatingPanel();
            
        }
        public void nextTime()
        {
            PlayerPrefs.SetString(Flag.isRatingBefore, Flag.no);
            // The date is stored in the current culture's short format, which getLeftDay later
            // reads.
            PlayerPrefs.SetString(Flag.ratingTime, DateTime.Now.ToShortDateString());
            hideRatingPanel();
        }

        public void confuse()
        {
            // Declines permanently, the same stored answer as rating.
            PlayerPrefs.SetString(Flag.isRatingBefore, Flag.yes);
            hideRatingPanel();
        }
        void hideRatingPanel()
        {
            panel_rating.gameObject.SetActive(false);
        }

        public bool showRatingPanel()
        {
            int loginnum = PlayerPrefs.GetInt(Flag.loginNumFlag);

            if (loginnum < Flag.loginNumShowRating)
            {
                return false;
            }
            // With no stored answer the player has never responded, so the panel is shown.
            if (PlayerPrefs.HasKey(Flag.isRatingBefore))
            {
                string before = PlayerPrefs.GetString(Flag.isRatingBefore);
                if (before == Flag.yes)
                {
                    return false;
                }
                else
                {
                    string time = PlayerPrefs.GetString(Flag.ratingTime);

                    int leftday = GameConfig.getLeftDay(time);
                    if (leftday == 0)
                    {
                        return false;
                    }
                }
            }

            panel_rating.gameObject.SetActive(true);

            return true;

        }
       

	}
