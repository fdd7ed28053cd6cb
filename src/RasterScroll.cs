/*
 * Camera post-process, active in the editor too, that draws each frame through a material built on
 * Start from the Custom/RasterScroll shader.
 */
using UnityEngine;

//屏幕后处理脚本
[ExecuteInEditMode]
public class RasterScroll : MonoBehaviour {
	//材质球
	private Material material;
	//周期
	[SerializeField,HeaderAttribute("周期"),RangeAttribute(0, 2)]
	private float speed;
	//振幅
	[SerializeField,HeaderAttribute("振幅"),RangeAttribute(0, 2)]
	private float amplitude;

	void Start(){
		//启动时创建指定shader的材质球
		material =  new Material(Shader.Find("Custom/RasterScroll"));
	}

	//OnRenderImage，屏幕后处理核心方法，自动调用，上一个Effect处理完之后的画面source，为camera的ObjectEffects连接的上一个特效的RenderTexture
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		//调参数程序化
		UpdateMaterial();
		//blit
		Graphics.Blit(source, destination, material);
	}

	//调参数程序化
	void UpdateMaterial()
	{
		// Speed and amplitude are re-sent before every blit, so inspector changes show on the next
		// rendered frame.
		material.SetFloat("_speed", speed);
		material.SetFloat("_amplitude", amplitude);
	}

}
