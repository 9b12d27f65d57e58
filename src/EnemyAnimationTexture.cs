/*
 * Animates a sprite sheet by moving the material's texture offset and scale each frame. Cells are
 * picked from time elapsed since lastTime, and SendMessage setters change the row, column, cell
 * count and fps. On row 1, an offset x outside 0.002–0.875 sends OnDestroySelf to the root.
 */
using UnityEngine;

public class EnemyAnimationTexture : MonoBehaviour {

	public int colCount = 4;
	public int rowCount = 4;
	
	public int totalCells = 4;
	public int fps = 10;
	private Vector2  offset;
	private float currentTime = 0.0f;
	private float lastTime = 0.0f;
	
	public int rowNumber = 0;
	public int colNumber = 0;
	
	public bool hasChange = false;
	
	
	// Update is called once per frame
	void Update () {
		currentTime = Time.time - lastTime;
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
		
		if(rowNumber == 1){
			if(offset.x > 0.875 || offset.x < 0.002){
		
			transform.root.SendMessage("OnDestroySelf");
		}
	
		}
	
	}
	
	public void OnSetRowNumber(int numb){
		// Backdates the start by 0.25 s. At 10 fps the new row begins on cell 2 (offset x 0.5),
		// not cell 0, where offset x 0 would end row 1 at once.
		lastTime = (Time.time - 0.25f);
		rowNumber = numb;
	}
	
	public void OnSetFps(int fp){
		fps = fp;
		
	}
	
	public void OnSetColNumber(int c){
		if(c != colNumber){
			colNumber = c;
		}
	}
	
	public void OnSetTotalCell(int t){
		if(t != totalCells){
			totalCells = t;
		}
	}
	
	void SetSpriteAnimation(int colCount ,int rowCount ,int rowNumber ,int colNumber,int totalCells,int fps){    
		// Example with a 4x4 grid, 10 fps, 4 cells and 0.35 s elapsed: index 3, u 3, v 0 (integer
		// division), so the offset is (0.75, 0.75) with a scale of 0.25.
		int index = Mathf.FloorToInt(currentTime * fps);
		index = index % totalCells;
		Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
		float u = index  % colCount ;
		float v = index / colCount;
		offset = new Vector2 ((u + colNumber) * size.x, (1.0f - size.y) - (v + rowNumber) * size.y);
		GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", offset);
		GetComponent<Renderer> ().material.SetTextureScale ("_MainTex", size);
	}
	
}
