/*
 * Returns the Russian text for a UI string when the system language is Russian. The lookup is
 * exact and case-sensitive over the whole string, which is why both "Connection failed" and
 * "connection failed" are listed and why " is trading" keeps its leading space.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Russian texts for the English keys the game passes; any other language, or a key not in the
/// table, gives the key back unchanged.
/// </summary>
public static class TranslatorUtil {
	/// <summary>
	/// Keys must be unique. A repeated key makes this initializer throw when the class is first
	/// used, and then every call to translate fails.
	/// </summary>
	static Dictionary<string, string> russian = new Dictionary<string, string> {
		{ " is trading", " торгуется" },
		{ "Bankrupt", "Банкрот" },
		{ "Chance", "Шанс" },
		{ "Chest", "Казна" },
		{ "Dislike!", "Не нравится!" },
		{ "Donkey", "Осёл" },
		{ "GAME OVER", "ИГРА ОКОНЧЕНА" },
		{ "GET", "ПОЛУЧИТЬ" },
		{ "LANDED Go, bonus", "Остановка на Старте, бонус" },
		{ "Like!", "Нравится!" },
		{ "MORTGAGE", "ЗАЛОЖИТЬ" },
		{ "Net Worth", "Капитал" },
		{ "Owner", "Владелец" },
		{ "PASSED Go, bonus", "Пройден Старт, бонус" },
		{ "PAY", "ЗАПЛАТИТЬ" },
		{ "Parking", "Стоянка" },
		{ "TRADE OFFER FROM", "ПРЕДЛОЖЕНИЕ ОБМЕНА ОТ" },
		{ "TRADE WITH", "ОБМЕН С" },
		{ "Total Value", "Общая стоимость" },
		{ "Transport", "Транспорт" },
		{ "UNMORTGAGE", "ВЫКУПИТЬ" },
		{ "Waiting for more players...", "Ожидание других игроков..." },
		{ "Wakeup!!!", "Проснись!!!" },
		{ "YOU WON", "ВЫ ПОБЕДИЛИ" },
		{ "declined the offer", "отклонил предложение" },
		{ "replaced by robot", "заменён роботом" },
		{ "time is passing!", "время идёт!" },
		{ "trade offer is sent", "предложение обмена отправлено" },
		{ "turn is taking too long", "ход длится слишком долго" },
		{ "JOHN", "ИВАН" },
		{ "ROBERT", "РОМАН" },
		{ "AMY", "АННА" },
		{ "PLAYER", "ИГРОК" },
		{ "MAGNATE", "МАГНАТ" },
		{ "MONOPOLIST", "МОНОПОЛИСТ" },
		{ "BARON", "БАРОН" },
		{ "BIGWIG", "ШИШКА" },
		{ "GURU", "ГУРУ" },
		{ "STAR", "ЗВЕЗДА" },
		{ "RICH", "БОГАЧ" },
		{ "BUSINESSMAN", "БИЗНЕСМЕН" },
		{ "Connecting, please wait...", "Подключение, подождите..." },
		{ "Connected! Joining random room...", "Подключено! Вход в случайную комнату..." },
		{ "Connection failed", "Ошибка подключения" },
		{ "connection failed", "ошибка подключения" },
		{ "Creating room...", "Создание комнаты..." },
		{ "waiting for opponent's turn...", "ожидание хода соперника..." },
		{ "waiting for few seconds...", "подождите несколько секунд..." }
	};

	public static SystemLanguage getLanguage () {
		// The system language is read again on each call, not cached.
		return Application.systemLanguage;
	}

	public static string translate (string key) {
		string text;
		// The null check comes first because Dictionary.TryGetValue throws on a null key, so a
		// null key comes back as null. Example on a Russian system: "Chance" gives "Шанс", while
		// "chance" has no entry and comes back unchanged.
		if (getLanguage () == SystemLanguage.Russian && key != null && russian.TryGetValue (key, out text)) {
			return text;
		}
		return key;
	}
}
