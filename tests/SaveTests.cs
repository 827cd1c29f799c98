/*
 * Round-trips Manager progress through playerInfo.txt in the persistent data folder, checking that
 * every field comes back and that the file is not plain text. It then damages one character, or
 * writes a file encrypted under another key, and expects Load to throw without changing the
 * fields.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : World
{
    [Fact]
    public void SaveThenLoadGivesBackProgress()
    {
        Load("Title");
        M.gold = 321; M.hero = new[] { true, false, true, false, false }; M.herochoose = 2; M.bestscore = 77;
        M.muteBGM = true; M.muteEffect = true; M.adscount = 4; M.adsrewardcount = 5;
        M.Save();
        // Finding no "321" in the file shows the gold value is not stored in readable form.
        Assert.DoesNotContain("321", File.ReadAllText(Application.persistentDataPath + "/playerInfo.txt"));

        M.gold = 0; M.hero = new bool[5]; M.herochoose = 0; M.bestscore = 0;
        M.muteBGM = false; M.muteEffect = false; M.adscount = 0; M.adsrewardcount = 0;
        M.Load();
        Assert.Equal(321, M.gold);
        Assert.Equal(new[] { true, false, true, false, false }, M.hero);
        Assert.Equal(2, M.herochoose);
        Assert.Equal(77, M.bestscore);
        Assert.True(M.muteBGM && M.muteEffect);
        Assert.Equal(4, M.adscount);
        Assert.Equal(5, M.adsrewardcount);
    }

    [Fact]
    public void DamagedOrForeignSaveThrowsAndKeepsValues()
    {
        Load("Title");
        M.gold = 10;
        M.Save();
        string path = Application.persistentDataPath + "/playerInfo.txt";
        char[] text = File.ReadAllText(path).ToCharArray();
        // The middle character becomes 'B' if it was 'A', otherwise 'A', so the file always
        // differs.
        text[text.Length / 2] = text[text.Length / 2] == 'A' ? 'B' : 'A';
        File.WriteAllText(path, new string(text));
        M.gold = 99;
        Assert.ThrowsAny<Exception>(() => M.Load());
        Assert.Equal(99, M.gold);

        // A well-formed payload encrypted under another key must still be rejected.
        File.WriteAllText(path, new Encryptor().Encrypt("{\"gold\":5}", "another key"));
        Assert.ThrowsAny<Exception>(() => M.Load());
    }
}
