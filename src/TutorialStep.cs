/// <summary>
/// The tutorial's steps. None is 0 (no tutorial running) and the steps follow in order from 1, since
/// TutorialWindow adds 1 to go to the next step and maps the numbers to messages.
/// </summary>
public enum TutorialStep
{
		None,           // 0
		One,            // 1
		Two,            // 2
		Three,          // 3
		Four,           // 4
		Five,           // 5
		Six,            // 6
		Seven,          // 7
		Eight,          // 8
		Nine,           // 9
		Ten,            // 10
		Elevent,        // 11
		Twelve,         // 12
		Thirteen,       // 13
		Fourteen,       // 14
		Fiveteen,       // 15
		Sixteen,        // 16
		Seventeen,      // 17
		Eighteen,       // 18
		Nineteen,       // 19
		Twenty,         // 20
		TwentyOne,      // 21
		TwentyTwo,      // 22
		TwentyThree,    // 23
		TwentyFour,     // 24
		TwentyFive,     // 25
		TwentySix,      // 26
		TwentySeven,    // 27
		TwentyEight,    // 28
		TwentyNine,     // 29
		Thirty,         // 30
		ThirtyOne,      // 31
		ThirtyTwo,      // 32
		ThirtyThree,    // 33
		ThirtyFour,     // 34
		ThirtyFive,     // 35
		ThirtySix,      // 36
		ThirtySeven,    // 37
		ThirtyEight,    // 38
		ThirtyNine,     // 39
		/// <summary>
		/// The first step in the monster house (room 4), which the hero enters at step TwentyNine; from
		/// here on the sword, shield and fairy shops are shown.
		/// </summary>
		ReadyShowSwordAndShirt = TwentyNine
}
