/*
 * Holds one animal type's base stats and requirements. Most numbers use the Sc wrapper types.
 * GameDataManager loads a table of these keyed by AnimalType, and the key-taking RewardBox
 * constructor walks that table's keys to set up its per-animal card counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalBaseStat
{
    public AnimalType AnimalType;

    public ScInt tier;

    public AnimalInviteType animalInviteType;
    public VoiceType voicetype;

    public ScFloat weight;
    public ScFloat gagScore;
    public ScFloat loveScore;
    public ScFloat inventScore;
    public ScInt petTime;
    public ScInt expBase;
    public ScInt eatTime;
    public ScInt envMin;
    public ScInt envMax;
    public ScInt cardNum;

    public CheckType[] checkType;
    public ScString[] checkValue1;
    public ScString[] checkValue2;

    public ScString[] snack;
    public ScString[] envObject;
    public ScString[] gift;
    public SkillType skillType;
    public Dictionary<AnimalEventType, float> ratio;
}
