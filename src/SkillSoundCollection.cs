/*
 * Plain data holder that pairs a sound name with a float delay.
 */
using UnityEngine;
using System.Security.Cryptography;
public class SkillSoundCollection
{
	public string soundName;
	public float delay;
}
