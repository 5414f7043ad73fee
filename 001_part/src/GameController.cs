using System.IO;
using UnityEngine;
using Google2u;

public class GameController : MonoBehaviour
{
	public static GameController gameController;

	public AgentNameDB AgentNames;
	public DescriptionNameDB DescriptionNames;
	public DialogueNameDB DialogueNames;
	public InterfaceNameDB InterfaceNames;
	public ItemNameDB ItemNames;
	public ObjectNameDB ObjectNames;
	public StatusEffectNameDB StatusEffectNames;
	public UnlockNameDB UnlockNames;

	public NameDB nameDB;
	public SessionDataBig sessionDataBig;
	public MainGUI mainGUI;

	void Awake()
	{
		gameController = this;

		AgentNames = new AgentNameDB();
		DescriptionNames = new DescriptionNameDB();
		DialogueNames = new DialogueNameDB();
		InterfaceNames = new InterfaceNameDB();
		ItemNames = new ItemNameDB();
		ObjectNames = new ObjectNameDB();
		StatusEffectNames = new StatusEffectNameDB();
		UnlockNames = new UnlockNameDB();
		nameDB = gameObject.AddComponent<NameDB>();

		// The translation mod: its tables replace the English texts.
		if (Directory.Exists(Application.dataPath + "/tl"))
			SoRLoader.SoRLoader.Load();

		sessionDataBig = gameObject.AddComponent<SessionDataBig>();
		mainGUI = new GameObject("MainGUI").AddComponent<MainGUI>();
	}
}
