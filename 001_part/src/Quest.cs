using System;

// A quest given on a level (gc.quests.twitchQuest is the one the chat's reward is for).
[Serializable]
public class Quest
{
}
