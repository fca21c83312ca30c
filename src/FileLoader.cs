/*
 * Saves and loads string-keyed dictionaries and a score table on disk, inverting every byte on
 * write and again on read. Dictionary saves write alternating key and value lines, and the
 * matching Load reads them back in pairs. The score save writes every ScoreMatrix entry as six
 * comma-terminated fields on one line to a fixed file named "score". Its Load walks the matrix in
 * the same order to refill it. Each Load returns false when its file is missing and true once it
 * has read it, and each Save replaces the whole file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// ファイル処理担当
/// staticで実装してあるので参照不要
/// </summary>
/// <忘れないようにメモメモ>
/// file.Close();を忘れないように↑
/// </忘れないようにメモメモ>
/// 
public class FileLoader : MonoBehaviour {

    private static Dictionary<string, int> tb;

    /// <summary>
    /// キー:int値 で固定の辞書型へのロード。
    /// </summary>
    /// <param name="st"></param>
    /// <param name="dic"></param>
    /// <returns></returns>
    public static bool Load(string st, Dictionary<string, int> dic) {
        Debug.Log(st);

        // When the file is missing, this returns false and leaves dic untouched. Otherwise entries
        // from the file are added or overwritten, entries already in dic that the file lacks are
        // kept, and true is returned. A malformed value throws instead of returning false.
        if (File.Exists(st)) {

            FileStream file = new FileStream(st, FileMode.Open, FileAccess.Read);
            // The buffer is sized to the whole file and filled by one Read call before the stream
            // is closed.
            byte[] buf = new byte[file.Length];
            file.Read(buf, 0, buf.Length);
            file.Close();

            // Inverts every bit of each byte, the same step Save applies before writing, so doing
            // it twice gives back the original ASCII text.
            for (int i = 0; i < buf.Length; i++) {
                buf[i] = (byte)~buf[i];
            }

            StringReader sr = new StringReader(System.Text.Encoding.ASCII.GetString(buf));
            if (sr != null) {
                // Lines are consumed in pairs, key line then value line, matching Save's layout.
                // int.Parse throws on a value line that is not a whole number, and a repeated key
                // keeps the last value read.
                while (sr.Peek() > -1) {
                    dic[sr.ReadLine()] = int.Parse(sr.ReadLine());
                }
                sr.Close();
            }
            MonoBehaviour.print(st + " Load Complete");
            return true;
        }

        return false;
    }

    /// <summary>
    /// キー２つで固定の辞書型へのロード。
    /// </summary>
    public static bool Load(string st, Dictionary<string, string> dic) {
        Debug.Log(st);

        if (File.Exists(st)) {

            FileStream file = new FileStream(st, FileMode.Open, FileAccess.Read);
            byte[] buf = new byte[file.Length];
            file.Read(buf, 0, buf.Length);
            file.Close();

            for (int i = 0; i < buf.Length; i++) {
                buf[i] = (byte)~buf[i];
            }

            Debug.Log(System.Text.Encoding.ASCII.GetString(buf));

            StringReader sr = new StringReader(System.Text.Encoding.ASCII.GetString(buf));
            if (sr != null) {
                while (sr.Peek() > -1) {
                    // Same pairing as the int version. If the file ends on a key line, the second
                    // ReadLine returns null and that key is stored with a null value.
                    dic[sr.ReadLine()] = sr.ReadLine();
                }
                sr.Close();
            }
            MonoBehaviour.print(st + " Load Complete");
            return true;
        }

        return false;
    }
    /// <summary>
    /// キー:int値 で固定の辞書型のセーブ
    /// </summary>
    /// <param name="st"></param>
    /// <param name="dic"></param>
    public static void Save(string st, Dictionary<string, int> dic) {
        // FileMode.Create truncates any existing file, so the dictionary replaces the previous
        // contents instead of merging with them.
        FileStream file = new FileStream(st, FileMode.Create, FileAccess.Write);
        string data = string.Empty;

        // Each entry becomes two CRLF-terminated lines, key then value, which is the layout Load
        // reads back in pairs; a key or value containing a line break would shift that pairing.
        // For example, {"a": 3} gives "a\r\n3\r\n".
        foreach (string k in dic.Keys) {
            data += k;
            data += "\r\n";
            data += dic[k];
            data += "\r\n";
        }
        Debug.Log(data);

        // Encoding.ASCII replaces any character outside ASCII with '?', so such keys and values do
        // not come back unchanged after a save and load.
        byte[] buf = System.Text.Encoding.ASCII.GetBytes(data);

        for (int i = 0; i < buf.Length; i++) {
            buf[i] = (byte)~buf[i];
        }

        file.Write(buf, 0, buf.Length);
        file.Close();
    }

    /// <summary>
    /// キー２つで固定の辞書型のセーブ
    /// </summary>
    public static void Save(string st, Dictionary<string, string> dic) {
        FileStream file = new FileStream(st, FileMode.Create, FileAccess.Write);
        string data = string.Empty;

        foreach (string k in dic.Keys) {
            data += k;
            data += "\r\n";
            data += dic[k];
            data += "\r\n";
        }
        Debug.Log(data);

        byte[] buf = System.Text.Encoding.ASCII.GetBytes(data);

        for (int i = 0; i < buf.Length; i++) {
            buf[i] = (byte)~buf[i];
        }

        file.Write(buf, 0, buf.Length);
        file.Close();
    }

    /// <summary>
    /// スコアデータをセーブ
    /// </summary>
    /// <param name="SD"></param>
    public static void Save(GameMaster.ScoreData SD) {

        //書き込みモードでファイルをひらく
        FileStream file = new FileStream("score", FileMode.Create, FileAccess.Write);

        //データ一時保存用
        System.Text.StringBuilder data = new System.Text.StringBuilder();

        // Walks ScoreMatrix row by row, then column, then each scoreAry entry. Each entry gets six
        // fields in the order name, score, result, month, day, year, each followed by a comma,
        // with no line breaks. Load relies on this exact order, so names must not contain commas.
        for (int i = 0; i < SD.ScoreMatrix.GetLength(0); i++) {
            for (int j = 0; j < SD.ScoreMatrix.GetLength(1); j++) {

                for (int k = 0; k < SD.ScoreMatrix[i, j].scoreAry.Length; k++) {
                    data.Append(SD.ScoreMatrix[i, j].scoreAry[k].name);
                    data.Append(",");
                    data.Append(SD.ScoreMatrix[i, j].scoreAry[k].score.ToString());
                    data.Append(",");

                    // The enum is written by name, which is what Load's switch matches.
                    data.Append(SD.ScoreMatrix[i, j].scoreAry[k].result.ToString());
                    data.Append(",");

                    data.Append(SD.ScoreMatrix[i, j].scoreAry[k].month.ToString());
                    data.Append(",");
                    data.Append(SD.ScoreMatrix[i, j].scoreAry[k].day.ToString());
                    data.Append(",");
                    data.Append(SD.ScoreMatrix[i, j].scoreAry[k].year.ToString());
                    data.Append(",");
                }

            }
        }

        string text = data.ToString();

        byte[] buf = System.Text.Encoding.ASCII.GetBytes(text);

        for (int i = 0; i < buf.Length; i++) {
            buf[i] = (byte)~buf[i];
        }

        file.Write(buf, 0, buf.Length);
        Debug.Log("Score Saved");

        file.Close();
    }

    /// <summary>
    /// スコア用。
    /// </summary>
    public static bool Load(GameMaster.ScoreData SD) {

        Debug.Log("Loading" + SD.ToString());


        // Uses the same relative file name as the score Save, so both resolve against the process
        // working directory.
        if (File.Exists("score")) {

            FileStream file = new FileStream("score", FileMode.Open, FileAccess.Read);
            byte[] buf = new byte[file.Length];
            file.Read(buf, 0, buf.Length);
            file.Close();

            for (int i = 0; i < buf.Length; i++) {
                buf[i] = (byte)~buf[i];
            }

            Debug.Log(System.Text.Encoding.ASCII.GetString(buf));

            //ファイルの内容を取得
            StringReader sr = new StringReader(System.Text.Encoding.ASCII.GetString(buf));

            //データ格納場所
            if (sr != null) {

                //全データを取得
                string data = sr.ReadLine();

                //カンマでわけて配列化する
                char[] delimiter = { ',' };
                // Everything is on the first line, so one ReadLine and one Split yield all fields.
                // The trailing comma adds an empty last element that the loop never reads; for
                // example, two entries give twelve fields plus that empty one.
                string[] src = data.Split(delimiter);

                //どこからスプリットした文字列を読むかを代入
                int index = 0;

                // Reads fields in the order Save wrote them, six per entry, so the matrix and
                // every scoreAry must already have the shape they had when saved. With a 2 by 3
                // matrix and scoreAry length 5, entry [1,0,2] starts at field 6 * ((1*3+0)*5+2) =
                // 102. A shorter file throws IndexOutOfRangeException.
                for (int i = 0; i < SD.ScoreMatrix.GetLength(0); i++) {
                    for (int j = 0; j < SD.ScoreMatrix.GetLength(1); j++) {
                        for (int k = 0; k < SD.ScoreMatrix[i, j].scoreAry.Length; k++) {
                            SD.ScoreMatrix[i, j].scoreAry[k].name = src[index];
                            index += 1;

                            SD.ScoreMatrix[i, j].scoreAry[k].score = int.Parse(src[index]);
                            index += 1;

                            // A result name not listed below leaves the default ALL.
                            GameMaster.ScoreData.eResult result = GameMaster.ScoreData.eResult.ALL;
                            switch (src[index]) {
                                case "STAGE1":
                                    result = GameMaster.ScoreData.eResult.STAGE1;
                                    break;
                                case "STAGE2":
                                    result = GameMaster.ScoreData.eResult.STAGE2;
                                    break;
                                case "STAGE3":
                                    result = GameMaster.ScoreData.eResult.STAGE3;
                                    break;
                                case "STAGE4":
                                    result = GameMaster.ScoreData.eResult.STAGE4;
                                    break;
                                case "STAGE5":
                                    result = GameMaster.ScoreData.eResult.STAGE5;
                                    break;
                                case "STAGE5_TRUE":
                                    result = GameMaster.ScoreData.eResult.STAGE5_TRUE;
                                    break;
                                    case"ALL":
                                        result = GameMaster.ScoreData.eResult.ALL;
                                        break;
                            }
                            SD.ScoreMatrix[i, j].scoreAry[k].result = result;
                            index += 1;

                            SD.ScoreMatrix[i, j].scoreAry[k].month = int.Parse(src[index]);
                            index += 1;
                            SD.ScoreMatrix[i, j].scoreAry[k].day = int.Parse(src[index]);
                            index += 1;

                            SD.ScoreMatrix[i, j].scoreAry[k].year = int.Parse(src[index]);
                            index += 1;
                        }

                    }
                }



            }

            MonoBehaviour.print(SD.ToString() + " Load Complete");

            return true;
        }

        return false;
    }



}
