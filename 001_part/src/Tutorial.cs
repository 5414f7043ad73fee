using System.Collections.Generic;
using UnityEngine;

// The tutorial level's lessons: each is done once the player has done it; the lesson shown moves on to the first
// one not done yet.
public class Tutorial : MonoBehaviour
{
	public string[] lessons = { "MeleeTarget", "CombineItems", "TargetSomething", "BreakOwned" };
	public List<string> lessonsDone = new List<string>();
	public int curLesson;
	public List<Agent> targetsHit = new List<Agent>();

	public void MeleeTarget(Agent target)
	{
		if (target != null && !targetsHit.Contains(target))
			targetsHit.Add(target);
		LessonDone("MeleeTarget");
	}
//---

	public void CombineItems()
	{
		LessonDone("CombineItems");
	}
//---

	public void TargetSomething()
	{
		LessonDone("TargetSomething");
	}
//---

	public void BreakOwned()
	{
		LessonDone("BreakOwned");
	}
//---

	private void LessonDone(string lesson)
	{
		if (lessonsDone.Contains(lesson))
			return;
		lessonsDone.Add(lesson);
		while (curLesson < lessons.Length && lessonsDone.Contains(lessons[curLesson]))
			curLesson++;
		Debug.Log("Tutorial: " + lesson + " done");
	}
}
