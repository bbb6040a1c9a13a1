/*
 * Static lookup from a text mesh's English string to its Korean text, read by ChangeTextLanguage
 * when the language setting is 1. A key must match the text exactly, including case and line
 * breaks, so "Level" and "LEVEL" are separate entries. A string with no entry is logged and left
 * in English.
 */
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	public static Dictionary<string, string> languages = new Dictionary<string, string>
	{
		{"Play", "게임하기"},
		{"Level", "레벨"},
		{"High Score", "최고 점수"},
		{"Score", "점수"},
		{"News", "소식"},
		{"Help", "도움말"},
		{"Back", "뒤로"},
		{"Hint", "힌트"},

		{"LEVEL", "레벨"},
		{"Action mode", "액션 모드"},
		{"Classic mode", "클래식 모드"},
		{"Balance mode", "저울 모드"},
		{"Special mode", "스페셜 모드"},
		{"Your score", "내 점수"},
		{"Next", "다음"},
		{"Quit", "나가기"},
		{"Game over", "게임 종료"},
		{"Time's up", "시간 종료"},
		{"No more moves", "움직일 수 있는 보석이 없습니다"},
		{"Level complete", "레벨 클리어"},
		{"Caution!", "조심!"},
		{"Cancel", "취소"},
		{"Submit", "제출"},
		{"Enter Name Here!", "이름을 적어주세요!"},
		
		{"GOOD", "좋아요"},
		{"SWEET", "잘 했어요"},
		{"IMPRESSIVE", "강렬하군요"},
		{"AWESOME", "멋져요"},
		{"EXTRAORDINARY", "아주 특별하군요"},
		
		{"UNLOCKBOARD", "잠금 해제 보드"},
		
		{"Are you sure\nyou want to\nquit?", "게임을 종료\n하시겠습니까?"},
		{"Yes", "예"},
		{"No", "아니오"},
	}; 
}
