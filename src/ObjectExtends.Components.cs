/*
 * Extension helpers for transforms, sprites, meshes and renderers. LookTarget turns an object in
 * the XY plane toward a point. SetColor changes a colour at once. Each ColorTo adds a new animator
 * component and fills its sprite, colours and time, and the animator then runs the change;
 * MaterialColorAnimator, for example, starts its tween in Start.
 */
using UnityEngine;
using System.Linq.Expressions;

public static partial class ObjectExtends
{
    #region Transform Object Extends

    /// <summary>
    /// 指定の座標方向へ向く
    /// </summary>
    /// <param name="me"></param>
    /// <param name="target"></param>
    public static void LookTarget(this Transform me, Vector3 target)
    {
        Vector3 pos = me.transform.position;

        target.x -= pos.x;
        target.y -= pos.y;

        // The up axis is made to face the target. A target straight above gives Atan2 = 90°, minus
        // 90 = 0°. A target to the right gives -90°.
        float angle = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg - 90;
        // The whole rotation is replaced by a Z-only turn, and the target's z is ignored.
        me.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    #endregion

    #region tk2dBaseSprite Extends

	/// <summary>
	/// 現在のカラーから指定のカラーに変化する
	/// </summary>
	/// <param name="me"></param>
	/// <param name="toColor"></param>
	/// <param name="time"></param>
	public static void ColorTo( this tk2dBaseSprite me , Color toColor , float time )
	{
		// Every call adds another animator, so calls made close together run side by side.
		tk2dColorAnimator animator = me.transform.gameObject.AddComponent<tk2dColorAnimator>();

		animator.Sprite = me;
		animator.FromColor = me.color;
		animator.ToColor = toColor;
		animator.time = time;
	}

	/// <summary>
	/// 指定のカラーから指定のカラーに変化する
	/// </summary>
	/// <param name="me"></param>
	/// <param name="fromColor"></param>
	/// <param name="toColor"></param>
	/// <param name="time"></param>
	public static void ColorTo( this tk2dBaseSprite me,Color fromColor, Color toColor, float time )
	{
		tk2dColorAnimator animator = me.transform.gameObject.AddComponent<tk2dColorAnimator>();

		animator.Sprite = me;
		animator.FromColor = fromColor;
		animator.ToColor = toColor;
		animator.time = time;
	}

    #endregion

    #region MeshFilter Extends

    public static void SetColor(this MeshFilter me, Color color)
    {
        // mesh.colors returns a copy, so the array is changed and then assigned back. With no
        // vertex colours nothing changes.
        var colors = me.mesh.colors;

        for (int i = 0; i < colors.Length; i++)
            colors[i] = color;

        me.mesh.colors = colors;
    }
	
	/// <summary>
	/// 現在のカラーから指定のカラーに変化する
	/// </summary>
	/// <param name="me"></param>
	/// <param name="toColor"></param>
	/// <param name="time"></param>
	public static void ColorTo( this MeshFilter me , Color toColor , float time )
	{
		MeshColorAnimator animator = me.transform.gameObject.AddComponent<MeshColorAnimator>();

		animator.Sprite = me;
        // The first vertex colour is the start colour, or opaque white when the mesh has none.
        animator.FromColor = me.mesh.colors.Length > 0 ? me.mesh.colors[0] : new Color(1, 1, 1, 1);
		animator.ToColor = toColor;
		animator.time = time;
	}

	/// <summary>
	/// 指定のカラーから指定のカラーに変化する
	/// </summary>
	/// <param name="me"></param>
	/// <param name="fromColor"></param>
	/// <param name="toColor"></param>
	/// <param name="time"></param>
	public static void ColorTo( this MeshFilter me,Color fromColor, Color toColor, float time )
	{
		MeshColorAnimator animator = me.transform.gameObject.AddComponent<MeshColorAnimator>();

		animator.Sprite = me;
		animator.FromColor = fromColor;
		animator.ToColor = toColor;
		animator.time = time;
	}

    #endregion

    #region MeshRenderer Extends

    public static void SetColor(this MeshRenderer me, Color toColor )
    {
        // Reading renderer.material gives this renderer its own material instance, so only this
        // renderer changes.
        me.material.SetColor( "_Color", toColor );
    }

	/// <summary>
	/// 現在のカラーから指定のカラーに変化する
	/// </summary>
	/// <param name="me"></param>
	/// <param name="toColor"></param>
	/// <param name="time"></param>
	public static void ColorTo( this MeshRenderer me , Color toColor , float time )
	{
		MaterialColorAnimator animator = me.transform.gameObject.AddComponent<MaterialColorAnimator>();

		animator.Sprite = me;
		// material.color is the same _Color property the animator writes.
		animator.FromColor = me.material.color;
		animator.ToColor = toColor;
		animator.time = time;
	}

	/// <summary>
	/// 指定のカラーから指定のカラーに変化する
	/// </summary>
	/// <param name="me"></param>
	/// <param name="fromColor"></param>
	/// <param name="toColor"></param>
	/// <param name="time"></param>
	public static void ColorTo( this MeshRenderer me,Color fromColor, Color toColor, float time )
	{
		MaterialColorAnimator animator = me.transform.gameObject.AddComponent<MaterialColorAnimator>();

		animator.Sprite = me;
		animator.FromColor = fromColor;
		animator.ToColor = toColor;
		animator.time = time;
	}

    #endregion

}
