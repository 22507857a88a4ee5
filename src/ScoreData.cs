/*
 * Per-level save record holding the unlock state, star count and best score, all zero (locked)
 * until set.
 */
using UnityEngine;

public class ScoreData {
    private int    iLockOpen;      // 0: ロック中、1:ロック解除
    private int    iNumOfStars;    // 0-3 星の数
    private int    iBestScore;     // 最高得点

    public bool IsLevelOpened() {
        // Any nonzero value counts as opened.
        return iLockOpen != 0;
    }

    public int GetNumOfStars() {
        return iNumOfStars;
    }

    public int GetBestScore() {
        return iBestScore;
    }


    public void SetLevelOpened() {
        iLockOpen = 1;
    }

    public void SetNumOfStars( int iStars ) {
        iNumOfStars = iStars;
    }

    public void SetBestScore( int iScore ) {
        iBestScore = iScore;
    }


    public string StringForSaveData() {
        // Decimal values are joined without separators: opened, 3 stars and best 1250 give
        // "131250".
        return iLockOpen.ToString() +
               iNumOfStars.ToString() +
               iBestScore.ToString();
    }



}
