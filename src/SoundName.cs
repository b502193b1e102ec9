/// <summary>
/// Every sound the game plays; SoundManager loads each from Resources/music/ by its name.
/// </summary>
public enum SoundName
{
    bgm,
    boom1, boom2, boom3, boom4, boom5, boom6, boom7, boom8, boom9, boom10,
    黑洞, 闪电, 结束,
    语音头, 语音元, 语音亿, 语音万, 语音千, 语音百, 语音十,
    语音0, 语音1, 语音2, 语音3, 语音4, 语音5, 语音6, 语音7, 语音8, 语音9,
    划过, 到账, 出现, 发射, 点击
}
