/*
 * Loads five JSON tables from Resources into public JsonData fields once. It also offers static
 * helpers that save, read and delete text files under the persistent data path. Saved text is
 * stored as Base64 of its UTF-8 bytes, and ReadFile undoes that.
 */
using System.IO;
using LitJson;
using UnityEngine;

public class JsonConfig : MonoBehaviour {

    public JsonData boll_award, consume, jumao, experience, level;
    public bool isInit;

    public struct MaoXinXi {
        public int style;
        public GameObject obj;
        public bool isExe;
    }

    void Start () {
        initJson();
    }

    public void initJson(){
        // isInit makes loading one-time, so calling initJson again after Start does nothing.
        if (!isInit) {
            // Each asset must exist as a text asset under a Resources Config folder for the cast
            // and the text read to succeed.
            string content = ((TextAsset)Resources.Load("Config/boll_award")).text;
            boll_award = JsonMapper.ToObject(content);

            content = ((TextAsset)Resources.Load("Config/consume")).text;
            consume = JsonMapper.ToObject(content);

            content = ((TextAsset)Resources.Load("Config/jumao")).text;
            jumao = JsonMapper.ToObject(content);

            content = ((TextAsset)Resources.Load("Config/experience")).text;
            experience = JsonMapper.ToObject(content);

            content = ((TextAsset)Resources.Load("Config/level")).text;
            level = JsonMapper.ToObject(content);

            isInit = true;
        }

    }

    // Update is called once per frame
    void Update () {
		
	}

	public void loadTanqiuConfig()
	{
	}

    /// <summary>
    ///  写配置文件
    /// </summary>
    public static bool WriteFile(string fileName, string txt) {
        // Encodes the text before saving, for example "hi" becomes "aGk=", and ReadFile reverses
        // this.
        txt = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(txt));
        try {
            // File.Create replaces any existing file of that name.
            using (FileStream fs = File.Create(UnityEngine.Application.persistentDataPath + "//" + fileName)) {
                using (StreamWriter sw = new StreamWriter(fs, System.Text.UTF8Encoding.UTF8)) {
                    sw.Write(txt);
                    sw.Flush();
                }
            }
        }
        catch (System.Exception ex) {
            Debug.LogError(ex.ToString());
            // Any failure is logged and reported as false, so callers never see the exception.
            return false;
        }
        return true;
    }

    /// <summary>
    ///  读配置文件
    /// </summary>
    public static string ReadFile(string fileName) {
        string path = UnityEngine.Application.persistentDataPath + "//" + fileName;
        // A missing file and a failed read both give an empty string, so callers cannot tell them
        // apart.
        if (!File.Exists(path)) {
            return string.Empty;
        }
        string txt = string.Empty;
        try {
            using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read)) {
                using (StreamReader sr = new StreamReader(fs, System.Text.UTF8Encoding.UTF8)) {
                    txt = sr.ReadToEnd();
                }
            }
        }
        catch (System.Exception ex) {
            Debug.LogError(ex.ToString());
            return string.Empty;
        }
        // Base64 text back to bytes, then bytes to a UTF-8 string, mirroring WriteFile.
        txt = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(txt));
        return txt;
    }

    /// <summary>
    ///  删除配置文件
    /// </summary>
    public static void DeleteFile(string fileName) {
        string path = UnityEngine.Application.persistentDataPath + "/" + fileName;
        // A missing file is ignored, and delete errors are only logged.
        if (!File.Exists(path)) {
            return;
        }

        try {
            File.Delete(path);
        }
        catch (System.Exception ex) {
            Debug.LogError(ex.ToString());
        }
    }

}
