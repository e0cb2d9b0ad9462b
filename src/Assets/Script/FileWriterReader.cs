using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Static text file helpers. Save always overwrites through CreateText and ends the text with a
/// newline. Load joins lines without separators.
/// </summary>
public class FileWriterReader : MonoBehaviour
{
    /// <summary>
    /// ファイルに書き込みを行う関数です
    /// </summary>
    /// <param name="path">保存先のファイルパスを指定</param>
    /// <param name="contents">保存を行いたいもの</param>
	public static void Save(string path, object contents)
	{
		// 文字列書き込み用。現在のバイトコードを無視し、常に UTF-8 でファイルを保存する
		StreamWriter sw;
		// ファイル情報を所得
		FileInfo fi = new FileInfo(path);

		// ファイル書き込みオブジェクトのテキスト出力
		sw = fi.CreateText();

		// 書き込み
		sw.WriteLine(contents.ToString());

        //今まで書き込んだデータを強制的に書き込みます
		sw.Flush();

		// 閉じる
		sw.Close();
	}

    /// <summary>
    /// ファイルを読み込む関数です
    /// </summary>
    /// <param name="path">読み込むファイルパス</param>
    /// <returns></returns>
    public static string Load(string path)
    {
        // テキスト一時保存用
        string dataStr = null;
        //ファイルから1行ずつ読み取って渡すための格納場所（ゴミ箱）
        StreamReader sr = null;


        // ファイル情報を所得
        FileInfo fi = new FileInfo(path);

        try
        {
            //ファイルを読み込む準備
            sr = new StreamReader(fi.OpenRead());
            // Lines are concatenated with no separator, so multi-line content comes back as one
            // line; an empty file leaves the result null.
            while (sr.Peek() != -1)
                dataStr += sr.ReadLine(); //行末改行なし

            sr.Close();
        }
        catch (Exception error)
        {
            // Any failure, such as a missing file, is logged and reported to the caller as null.
            Debug.Log(error.Message);
            dataStr = null;
        }

        return dataStr;
    }
}
