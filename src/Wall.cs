/// <summary>
/// 壁面表示用のデータ保持クラス
/// </summary>
public class Wall : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// 文字列等の表示コンポーネントが所属する親オブジェクト
    /// </summary>
    public UnityEngine.Transform ObjectParent;
}
