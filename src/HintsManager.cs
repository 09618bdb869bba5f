/*
 * Keeps the hint data and the player's hint count. FirstStart replaces the local hints file with a
 * copy from the first path, LoadHints sorts its lines into three lists by the leading type digit,
 * and HintsTimer adds hints over time. AddHintIfTenthLevel grants a hint and records the milestone
 * per level type. GameManager indexes the lists by level id, so their order must follow the file.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

public class HintsManager : MonoBehaviour
{
	public GameFlowManager GFM;
    private string fileName = "BunHints.dat";
    private string[] hintsStrings;
    public List<Hints> classicHintList = new List<Hints>();
    public List<Hints> yummyHintList = new List<Hints>();
    public List<MovingHints> movingHintList = new List<MovingHints>();
    public int currentHintCount;
    public int maximumHintCount = 10;
    public int timeFromStart;
    public TextMeshPro timeToHint;

	
    public IEnumerator FirstStart()
    {
        if (File.Exists(LevelManager.GetPath(fileName)))
        {
            File.Delete(LevelManager.GetPath(fileName));
        }
        yield return CopyHintsFiles();
        yield return null;
    }

    private IEnumerator CopyHintsFiles()
    {
        string assetsPath = LevelManager.GetFirstPath(fileName);
        WWW w = new WWW(assetsPath);
        yield return w;
        File.WriteAllBytes(LevelManager.GetPath(fileName), w.bytes);
        w.Dispose();
    }

    public void LoadHints()
    {
        classicHintList.Clear();
        yummyHintList.Clear();
        movingHintList.Clear();
        string rawString = File.ReadAllText(LevelManager.GetPath(fileName));
        hintsStrings = rawString.Split('\n');
        // The element after the final newline is never parsed, so the file must end with a newline
        // or its last line is lost; every other line must be non-empty, since its first character
        // is read.
        for (int i = 0; i < (hintsStrings.Length - 1); i ++)
        {
            if (hintsStrings[i][0] == '0' || hintsStrings[i][0] == 0)
            {
                classicHintList.Add(new Hints(hintsStrings[i]));
            }
            else if (hintsStrings[i][0] == '1' || hintsStrings[i][0] == 1)
            {
                yummyHintList.Add(new Hints(hintsStrings[i]));
            }
            else if (hintsStrings[i][0] == '2' || hintsStrings[i][0] == 2)
            {
                movingHintList.Add(new MovingHints(hintsStrings[i]));
            }
        }
    }
    /// <summary>
    /// Grants one hint per 600 counted seconds up to maximumHintCount. Seconds count only while the
    /// game UI is showing and the won panel is not slid in.
    /// </summary>
    public IEnumerator HintsTimer()
    {
        UpdateTimer();

        while (true)
        {
            // At the cap timeFromStart becomes -1 and the loop idles each frame; once a hint is
            // spent counting resumes from -1, so that hint takes 601 counted seconds.
            if (currentHintCount < maximumHintCount)
            {
                while (timeFromStart < 600)
                {
                    yield return new WaitForSeconds(1);
                    if (GFM.UIM.gameUI.activeInHierarchy) 
                    {
						if (GFM.UIM.gameWon.localPosition != Vector3.zero)
						{
							timeFromStart++;
							UpdateTimer();
						}
                    }  
                }
                currentHintCount++;
				GFM.SaveHintsCount();
                GFM.UIM.RefreshHintsCount();
                timeFromStart = 0;
                yield return null;
            }
            else
            {
                timeFromStart = -1;
            }
            yield return null;
            // Keeps the count at the cap even if it was raised elsewhere.
            if (currentHintCount > maximumHintCount)
            {
                currentHintCount = maximumHintCount;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Shows the remaining time as m:ss: timeFromStart 75 leaves 525 s, so (8:45); above 540 only
    /// seconds remain, e.g. 555 gives (0:45).
    /// </summary>
    private void UpdateTimer()
    {
        if (timeFromStart == -1 || currentHintCount >= maximumHintCount)
        {
            timeToHint.text = "(0:00)";
        }
        else
        {
            if (timeFromStart > 540)
            {
                timeToHint.text = "(0:" + (600 - timeFromStart).ToString("00") + ")";
            }
            else
            {
                int minutes = (600 - timeFromStart) / 60;
                timeToHint.text = "(" + minutes + ":" + (600 - timeFromStart - minutes * 60).ToString("00") + ")";
            }
        }
    }

    /// <summary>
    /// Raises the count only up to the cap but always records the milestone, so CreateStartEnd
    /// stops offering that tenth-level hint; any type other than 0 to 2 throws before saving.
    /// </summary>
    public void AddHintIfTenthLevel()
    {
        if (currentHintCount < maximumHintCount)
        {
            currentHintCount++;
        }

        Save saveFile = SaveManager.ReturnSaveFile();
        if (GFM.GM.typeOfThisLevel == 0)
        {
            saveFile.classicHintsCollected ++;
        }
        else if (GFM.GM.typeOfThisLevel == 1)
        {
            saveFile.yummyHintsCollected++;
        }
        else if (GFM.GM.typeOfThisLevel == 2)
        {
            saveFile.movingHintsCollected++;
        }
        else
        {
          throw new System.Exception("ERROR when checking type of level in HINTS MANAGER - TYPE OF LEVEL: " + GFM.GM.typeOfThisLevel);
        }
        SaveManager.SaveSaveFile(saveFile);
        GFM.UIM.SetAllLevelTexts();
        GFM.SaveHintsCount();
    }    
}
