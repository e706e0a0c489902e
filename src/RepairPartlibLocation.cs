using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Polynom.Wrapper.FullMdm
{
    /// <summary>
    /// Вспомогательные методы для ремонта значений параметра location из библиотеки
    /// </summary>
    internal static partial class RepairPartlibLocation
    {
        /// <summary>
        /// Макрос полного location из библиотеки
        /// </summary>
        private const string cPart = "PART:";

        /// <summary>
        /// Макрос короткого location из библиотеки
        /// </summary>
        private const string cShortLoc = "SHORTLOC:";

        /// <summary>
        /// Значения параметров, которые в библиотеке ошибочно заканчивались пробелом.
        /// The affected values are not known to this project, so none is listed yet.
        /// </summary>
        private static readonly HashSet<string> valuesWithTrailingSpace = new HashSet<string>();

        /// <summary>
        /// Ремонт значения параметра location из библиотеки
        /// </summary>
        /// <param name="aLocation">Строка с текущим значением</param>
        /// <returns>Отремонтированное значение, или исходное, если ремонт не нужен</returns>
        public static string RepairLoc(string aLocation)
        {
            // Only a location that starts with one of the macros and carries a parameter list can
            // be repaired; any other value is returned unchanged.
            if (string.IsNullOrEmpty(aLocation) || aLocation.IndexOf("[") < 0
                || !(aLocation.StartsWith(cPart) || aLocation.StartsWith(cShortLoc)))
            {
                return aLocation;
            }

            // The repairs run one after another on the same value.
            string vLocation = aLocation;
            RepairTrailingSpace(ref vLocation);
            RepairMissingFrontView(ref vLocation);
            return vLocation;
        }

        /// <summary>
        /// Разбиение параметров location на части
        /// </summary>
        /// <param name="aLocation">Строка с текущим значением</param>
        /// <param name="aBracketPos">Позиция открывающей скобки</param>
        /// <param name="aParams">Список, в который добавляются параметры</param>
        private static void GetLocParams(string aLocation, int aBracketPos, List<string> aParams)
        {
            // The parameters run from the opening bracket to the last closing one (or to the end)
            // and are split on ';' with their spaces kept, e.g. "[A ;B]" gives "A " and "B".
            int vCloseBracketPos = aLocation.LastIndexOf("]");
            if (vCloseBracketPos < aBracketPos)
            {
                vCloseBracketPos = aLocation.Length;
            }

            aParams.AddRange(aLocation.Substring(aBracketPos + 1, vCloseBracketPos - aBracketPos - 1).Split(';'));
        }

        /// <summary>
        /// Проверка и при необходимости корректировка трейлинг пробела
        /// </summary>
        /// <param name="aLocation">Строка с текущим значением</param>
        /// <returns>false - значение корректировать не нужно, true - был выполнен ремонт</returns>
        private static bool RepairTrailingSpace(ref string aLocation)
        {

            List<string> vParams = new List<string>();

            // сохраняем исходное значение
            string vLocationStored = aLocation;

            // находим открывающую скобку
            int vBracketPos = aLocation.IndexOf("[");

            // разбиваем параметры на части в списке
            GetLocParams(aLocation, vBracketPos, vParams);

            // извлекаем начальную часть строки aLocation
            string vLocPath = string.Empty;
            string vLocMacro = string.Empty;

            // cPart is checked before cShortLoc, so a value containing both is treated as cPart.
            if (aLocation.IndexOf(cPart) > -1)
            {
                // Assumes the path starts right after the macro and runs up to the bracket.
                vLocPath = aLocation.Substring(cPart.Length, vBracketPos - cPart.Length);
                vLocMacro = cPart;
            }
            else if (aLocation.IndexOf(cShortLoc) > -1)
            {
                // Assumes the path starts right after the macro in the short form.
                vLocPath = aLocation.Substring(cShortLoc.Length, vBracketPos - cShortLoc.Length);
                vLocMacro = cShortLoc;
            }

            // пробегаем по всем параметрам
            for (int i = 0; i <= vParams.Count - 1; i++)
            {
               
                // Only a single trailing space is removed, and the shortened value is kept only
                // when it appears in valuesWithTrailingSpace. Any other value keeps its space.
                if (vParams[i].EndsWith(' '))
                {
                    string vNew = vParams[i].Remove(vParams[i].Length - 1);
                    // производим проверку
                    if (valuesWithTrailingSpace.Contains(vNew))
                    {
                        // значение необходимо отремонтировать
                        vParams[i] = vNew;
                    }
                }
            }

            // восстанавливаем искомый параметр
             string vListString = string.Empty;
            // соединяем все исправленные параметры
            for (int i = 0; i <= vParams.Count - 2; i++)
            {
                 vListString = vListString + vParams[i] + ";";
            }

            // The last parameter is added without a trailing ';'. For example, parameters "A",
            // "B", "C" rebuild as "[A;B;C]".
            aLocation = vLocMacro + vLocPath + "[" + vListString + vParams[vParams.Count - 1] + "]";

            // Reports a repair only when the rebuilt string differs from the stored one.
            return vLocationStored != aLocation;

        }


        /// <summary>
        /// Проверка и при необходимости корректировка отсутствия приводного положения в карточке соединителя угловаго по ГОСТ 8509-93: Уголки стальные равнополочные. Сортамент
        /// </summary>
        /// <param name="aLocation">Строка с текущим значением</param>
        /// <returns>false - значение корректировать не нужно, true - был выполнен ремонт</returns>
        private static bool RepairMissingFrontView(ref string aLocation)
        {

            List<string> vParams = new List<string>();

            // сохраняем исходное значение
            string vLocationStored = aLocation;

            // находим открывающую скобку
            int vBracketPos = aLocation.IndexOf("[");

            // разбиваем параметры на части в списке
            GetLocParams(aLocation, vBracketPos, vParams);

            // извлекаем начальную часть строки aLocation
            string vLocPath = string.Empty;
            string vLocMacro = string.Empty;

            if (aLocation.IndexOf(cPart) > -1)
            {
                vLocPath = aLocation.Substring(cPart.Length, vBracketPos - cPart.Length);
                vLocMacro = cPart;
            }
            else if (aLocation.IndexOf(cShortLoc) > -1)
            {
                vLocPath = aLocation.Substring(cShortLoc.Length, vBracketPos - cShortLoc.Length);
                vLocMacro = cShortLoc;
            }

            // The front view is inserted only when the first parameter is a detail-level value. A
            // value that already starts with "Спереди" returns false, so running this again
            // changes nothing.
            if (vParams[0] != "Расширенный" && vParams[0] != "Упрощенный") return false;

            // добавляем
            vParams.Insert(0, "Спереди");


            // восстанавливаем искомый параметр
            string vListString = string.Empty;
            // соединяем все исправленные параметры
            for (int i = 0; i <= vParams.Count - 2; i++)
            {
                vListString = vListString + vParams[i] + ";";
            }

            // The same rebuild as in RepairTrailingSpace. For example, "Упрощенный;X" becomes
            // "[Спереди;Упрощенный;X]".
            aLocation = vLocMacro + vLocPath + "[" + vListString + vParams[vParams.Count - 1] + "]";

            return vLocationStored != aLocation;

        }



    }
}
