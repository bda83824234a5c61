/*
 * Persists the challenge medal array as JSON in saveChallenge.json under the application's
 * persistent data path. saveGame copies the array reference from ChallengeData and writes the
 * file. loadGame returns false when the file is missing or when reading or parsing throws;
 * otherwise it puts the parsed array straight into ChallengeData. Exceptions are logged, never
 * rethrown.
 */
using System.IO;
using UnityEngine;

[System.Serializable]
public class SAVEChallenge
{
    public int[] medalhasTipo;

    public void saveGame(ChallengeData challengeDados)
    {
        medalhasTipo = challengeDados.medalhasTipo;
        try
        {
            string saveJson = JsonUtility.ToJson(this);
            // File.CreateText replaces any existing file.
            StreamWriter arquivo = File.CreateText(Application.persistentDataPath + "/saveChallenge.json");
            arquivo.WriteLine(saveJson);
            arquivo.Close();
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
    public bool loadGame(ChallengeData challengeDados)
    {
        if (File.Exists(Application.persistentDataPath + "/saveChallenge.json"))
        {
            try
            {
                string saveJson = File.ReadAllText(Application.persistentDataPath + "/saveChallenge.json");

                SAVEChallenge saveLido = new SAVEChallenge();
                saveLido = JsonUtility.FromJson<SAVEChallenge>(saveJson);

                challengeDados.medalhasTipo = saveLido.medalhasTipo;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                return false;
            }

            return true;
        }
        return false;
    }
}
