/*
 * Shows tutorial messages with a typewriter effect: writeTuto(i) picks texts[i] and a coroutine
 * reveals it one character at a time into the displayed Text. Only one reveal runs at a time;
 * starting a new one stops the previous coroutine, tracked in c. letters sets the delay between
 * characters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Tuto : MonoBehaviour {

	public Text displayed;
	private Coroutine c;

	/// <summary>
	/// Indexed by writeTuto; the last three entries are empty, so those indices clear the display
	/// and reveal nothing.
	/// </summary>
	private string[] texts = {"Bienvenue dans les Fabuleux Mondes de Max!\n\nAide-le à récupérer les trésors et à surmonter les obstacles!\n\nLe premier trésor est juste au dessus de toi, appuie sur la flèche du haut pour le récupérer!",
		"Bien joué! As-tu remarqué que Max ne pouvait bouger que vers le haut? Si tu fais un clic droit sur lui, tu pourras lui apprendre d'autres mouvements.\n\nTu verras un nouveau menu avec, à gauche, les actions de Max et à droite des boutons pour lui en apprendre de nouvelles.\n\nAvant tout, tu devras toujours supprimer [fin] en selectionnant le bouton 'supprimer dernier' avant de pouvoir ajouter des instructions.\n\nEnsuite entre le code de déplacement: [si] [bouton enfoncé] [flèche droite] [bouger] [doite].\n\nUtilise [puis] et fais la même chose pour aller vers le bas et à gauche.\nRajoute ensuite [puis] [fin] avant de valider le code.",

		"Bravo! Il semble que Max soit bloqué par un rocher, mais pas de panique, la plaque qui brille dans la pièce permet d'activer le déplacement de celui-ci\n\nRegarde le code de la pierre en cliquant dessus, cela te servira plus tard!\n\nApparemment la pierre est activée par l'effet 1.\n\nSélectionne la plaque de pression et fais lui activer l'effet avec [si] [écrasé] [activer effet 1] [sinon] [désactiver effet 1] [puis] [fin] (utilise la barre de défilement pour choisir le n° de l'effet), puis sélectionne 'Valider'.\n\nLe rocher bouge! Enfin, tant que tu reste sur la plaque...",
		"Super! Maintenant que tu as vu comment faire, répète l'opération pour le prochain rocher!\n\nN'hésite pas à cliquer sur la plaque de pression précédente pour revoir ce que tu as fais auparavant.",

		"Tu progresses, mais fais attention aux pièges! Pour les éviter tu dois désactiver l'effet de celui-ci\n\nSélectionne le lanceur pour vérifier le nom de l'effet lancé puis selectionne la plaque de pression avant celui-ci pour qu'elle désactive le piège avec le code suivant\n\n[si][ecrasé][désactiver effet 3]\n\nSélectionne ensuite 'Valider'.",
		"Excellent! Te voici maintenant à la dernière épreuve. Essaye d'utiliser ce que tu as vu et appris pour déverouiller les pièges suivants.",

		"Félicitations! Tu as réussi le tutoriel et tu es donc prêt à utiliser l'éditeur de niveau",

		"","","",

		};

	/// <summary>
	/// Seconds per character; e.g. a 200-character message at 0.04 takes about 8 seconds to appear.
	/// </summary>
	public float letters = 0.04f;

	public void writeTuto(int i)
	{
		// Stopping the old coroutine first keeps two reveals from writing to the same Text in
		// turn.
		if (this.c != null) {
			this.StopCoroutine (this.c);
		}

		// i must be between 0 and texts.Length - 1, or the array access throws before any
		// coroutine starts.
		this.c = this.StartCoroutine(this.Parsing (this.texts [i]));
	}

	IEnumerator Parsing(string strComplete)
	{
		int count = 0;
		string str = "";
		this.displayed.text = str;
		while (count < strComplete.Length) {
			str += strComplete [count++];
			this.displayed.text = str;

			// WaitForSeconds uses scaled time, so a Time.timeScale of zero pauses the reveal.
			yield return new WaitForSeconds (this.letters);
		}
	}
}
