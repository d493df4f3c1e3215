/*
 * Shared base for the menu windows: subclasses implement the per-frame update, drawing,
 * back-button and pop hooks, and call DoBackground to draw a centred, framed panel. Behind the
 * panel's inner area, a textured band sweeps across. Its type, position and texture offset are
 * kept in fields between frames, and RandomizePulse restarts the band once it has left the area.
 */
using System;
using UnityEngine;

// This must be abstract, it has abstract members .. duh!!
public abstract class BaseGUI
{
	protected GUISkin mainGS;
	private GUISkin _pulseGS;

	protected GUISkin pulseGS
	{
		get 
		{
			if (_pulseGS == null) 
			{
				_pulseGS = Resources.Load("Pulse") as GUISkin;
			}
			return _pulseGS;
		}
	}	
	protected Rect backBGOffset = new Rect(0.06f, 0.14f, 0.9f, 0.78f);

	private float _pulseOffset = -999;
	private int pulseType;
	private float pulseTexOff = 0.1f;
	
	protected float pulseOffset 
	{
		get
		{
			// -999 marks a band that has not started yet. The first read also picks the band type
			// and, with a 1 in 4 chance, flips the texture drift direction.
			if(_pulseOffset == -999)
			{
				pulseType = UnityEngine.Random.Range(0, 4);
				if(UnityEngine.Random.Range(0,4) == 1){ pulseDir *= -1; }
				_pulseOffset = UnityEngine.Random.Range(-150, 600);

			}
			return _pulseOffset;
		}
		set
		{
			_pulseOffset = value;
		}

	}

	public struct Pulse{
		
		public int direction;
		public int style;
		
		public Pulse(int direction, int style)
		{
			this.direction = direction;
			this.style = style;
		}
	}
	
	private Pulse[] pulses = new Pulse[4] { new Pulse(1, 1), new Pulse(-1, 1), new Pulse(1, 2), new Pulse (-1, 2) };
	private int pulseDir = 1;
	
	protected int offset;

	public bool canPop = true;

	public abstract void DoUpdate();
  	public abstract BaseGUI DoGUI(int x = 0, int y = 0);
	public abstract bool OnBack(int x = 0, int y = 0);
	public abstract void OnPop();
	
	public virtual void DoTestGUI(int x = 0, int y = 0)
  {
  }
	
	protected void DoBackground(GUIStyle style, string name, float yOffset = 0)
	{
		Rect main = new Rect((GameController.screenWidth / 2f) - (style.fixedWidth / 2f), (GameController.screenHeight / 2f) - (style.fixedHeight / 2f) + yOffset, style.fixedWidth, style.fixedHeight);
		// The inner rect is the fraction of the panel given by backBGOffset; for example, a
		// 1000x500 style with the default offsets gives an inner area at (60, 70), 900x390 in
		// size.
		Rect r = new Rect (main.x + (style.fixedWidth * backBGOffset.x), main.y + (style.fixedHeight * backBGOffset.y), style.fixedWidth * backBGOffset.width, style.fixedHeight * backBGOffset.height);

		GUI.BeginGroup(r);

		// Inside the group, coordinates are relative to r, so its origin is reset to draw at the
		// group's corner.
		r.x = 0;
		r.y = 0;

		GUI.DrawTexture(r, pulseGS.customStyles[0].normal.background);
	
		Rect bandRect;
		Rect bandTexCoords;
		// Types 0 and 1 draw a 150-wide vertical band that moves along x; types 2 and 3 draw a
		// 150-tall horizontal band that moves along y.
		if(pulseType <= 1){
			bandRect = new Rect (pulseOffset, r.y, 150, r.height);
			bandTexCoords = new Rect(0, pulseTexOff, 1f, 0.5f);
		}
		else
		{
			bandRect = new Rect (r.y, pulseOffset, r.width, 150);		
			bandTexCoords = new Rect(pulseTexOff, 0, 0.5f, 1f);
		}
		GUI.DrawTextureWithTexCoords(bandRect, pulseGS.customStyles[pulses[pulseType].style].normal.background, bandTexCoords);
		pulseOffset -= (1.1f * pulses[pulseType].direction);
		pulseTexOff += 0.0007f * pulseDir;


		// Each type restarts once it is fully past the edge it moves toward. For example, a type 1
		// band starting at -300 in a 900-wide area restarts after about 1137 calls, when the
		// offset exceeds 950.
		switch (pulseType) 
		{
		case 0:
		case 2:
			if (pulseOffset < -200)
				RandomizePulse(r);
			break;
		case 1:
			if (pulseOffset > r.width + 50)
				RandomizePulse(r);
			break;

		default:
			if (pulseOffset > r.height + 50)
				RandomizePulse(r);
			break;
		}
		
		GUI.EndGroup();
		
		// This is drawn after the group closes, so the framed box sits above the band.
		GUI.Box(main, name, style);
	
		
	}
	
	/// <summary>
	/// Each new band starts just outside the edge it moves away from: type 0 to the right of the
	/// area, type 2 below it, and types 1 and 3 at -200 to -399. The drift direction flips with a 1
	/// in 2 chance.
	/// </summary>
	private void RandomizePulse(Rect r)
	{
		
		pulseType = UnityEngine.Random.Range(0, 4);
		pulseTexOff = UnityEngine.Random.Range (0f, 1f);

		if(pulseType == 0)
		{
			pulseOffset = r.width + UnityEngine.Random.Range(50, 300);
		}
		else if (pulseType == 1 || pulseType == 3)
		{
			pulseOffset = -UnityEngine.Random.Range(200, 400);		
		}
		else if(pulseType == 2)
		{
			pulseOffset = r.height + UnityEngine.Random.Range(50, 300);	
		}

		if(UnityEngine.Random.Range(0,2) == 1){ pulseDir *= -1; }
	}
}
