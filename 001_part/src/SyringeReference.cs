using System;

// Which colour of syringe holds which effect in this run (gc.syringeReferences).
[Serializable]
public class SyringeReference
{
	public string myEffect;
	public string myColor;
}
