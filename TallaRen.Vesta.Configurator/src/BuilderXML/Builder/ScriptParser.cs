/*
 * Turns one Script into the text a panel's script section carries: condition lines first, then
 * action lines, all joined by newlines. GetScript filters by panel, BuildActions converts the
 * actions that apply to the panel, and GetCurrentScript converts the root operator's tree through
 * BuildAndConditions or BuildOrConditions, both of which fill one shared conditions list.
 * Conditions carry an ElseSkip count, and skip lines are placed between them. These counts are
 * raised as later lines are appended, so they depend on the order in which elements are added and
 * on the number of actions. GetConditionDeviceScriptElement maps a single condition to its XML
 * element for both builders.
 */
using TallaRen.Vesta.Common.BuilderXML.Model.Base;
using TallaRen.Vesta.Common.BuilderXML.Model.ScriptElements;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Common.Enums.Converter;
using TallaRen.Vesta.Common.Interfaces;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Base;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using TallaRen.Vesta.Vesta.DB.Entities.ScriptElements;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Vesta.Configurator.BuilderXML.Builder
{
    internal static class ScriptParser
    {
        /// <summary>
        /// Returns an empty string when no action of the script applies to this panel. This
        /// includes a script with no actions at all, because All is true on an empty sequence; in
        /// that case no conditions are built.
        /// </summary>
        public static string GetScript(Script script, Panel panel, List<Tactic> tactics)
        {
            if (script.Actions.All(item => !item.IsNeedPanelAction(panel))) return string.Empty;
            // Actions are built before conditions because their count is folded into the
            // conditions' ElseSkip values.
            var actions = BuildActions(script, panel, tactics);
            return GetCurrentScript(panel, script.OperatorScriptElement, actions, tactics);
        }

        private static string GetCurrentScript(IAddress panel, LogicOperatorScriptElement scriptOperatorScriptElement, IReadOnlyCollection<XmlScriptElement> actions,
            IList<Tactic> tactics)
        {
            var script = string.Empty;
            var conditions = new List<XmlScriptElement>();
            // OrderBy is stable, so plain conditions move ahead of nested operators while each
            // group keeps its own order; for example [group, c1, c2] becomes [c1, c2, group].
            var sortedElements = scriptOperatorScriptElement.ScriptElements
                .OrderBy(it => it is ConditionScriptElement ? 1 : 2)
                .ToList();

            switch (scriptOperatorScriptElement.OperatorScript)
            {
                case EOperatorScript.And:
                    BuildAndConditions(conditions, sortedElements, panel, actions, tactics);
                    break;
                case EOperatorScript.Or:
                    BuildOrConditions(conditions, sortedElements, panel, actions, tactics);
                    break;
                default:
                    // Only And and Or roots are handled; any other operator value throws.
                    throw new ArgumentOutOfRangeException();
            }

            // A trailing skip line would have nothing left to skip to, so it is dropped. Nothing
            // is dropped when no condition was built, for example when every condition is empty.
            if (conditions.Count > 0 && conditions.Last() is XmlSkipScriptElement)
                conditions.Remove(conditions.Last());

            script += string.Join(Environment.NewLine, conditions.Select(i => i.GetCondition()));
            // When no condition line was built, the script starts with an empty line followed by
            // the actions.
            script += Environment.NewLine + string.Join(Environment.NewLine, actions.Select(i => i.GetAction()));
            return script;
        }

        /// <summary>
        /// In And mode, top-level conditions and the conditions of nested And groups go straight
        /// into conditions. Each nested Or group is collected in operatorsList and appended only
        /// after all of them.
        /// </summary>
        private static void BuildAndConditions(List<XmlScriptElement> conditions, List<ScriptElement> sortedElements, IAddress panel,
            IReadOnlyCollection<XmlScriptElement> actions, IList<Tactic> tactics)
        {
            var operatorsList = new List<List<XmlScriptElement>>();
            sortedElements.ForEach(BuildCondition);
            // operatorsCount is the total number of lines, conditions and skip lines together,
            // across all collected Or groups.
            var operatorsCount = operatorsList.Sum(item => item.Count);

            // Each plain condition was raised once for itself and once for each plain condition
            // added after it, and now also gets room for every Or-group line and every action,
            // minus one. Example: with c1 and c2, one Or group of 3 lines and 2 actions, c1 was
            // raised by 2 and is raised by 2 + 3 - 1 = 4 more here.
            conditions.Where(it => !(it is XmlSkipScriptElement)).ForEach(it => it.ElseSkip += (byte)(actions.Count + operatorsCount - 1));
            // f counts the lines in the Or groups after group i. Example: groups of 5 and 3 lines
            // with 2 actions raise the first group's last line by 4 and the second group's last
            // line by 1.
            for (int i = 0; i < operatorsList.Count; i++)
            {
                var f = 0;
                for (int j = i + 1; j < operatorsList.Count; j++)
                {
                    f += operatorsList[j].Count;
                }

                operatorsList[i].Last().ElseSkip += (byte)(actions.Count + f - 1);
                conditions.AddRange(operatorsList[i]);
            }

            void BuildCondition(ScriptElement item)
            {
                switch (item)
                {
                    case ConditionScriptElement condition when !condition.IsEmpty():
                    {
                        var scriptElement = GetConditionDeviceScriptElement(condition, panel, tactics);
                        conditions.Add(scriptElement);
                        // Raising all plain conditions already in the list, including the one just
                        // added, leaves each with one step for itself plus one for every plain
                        // condition that follows it.
                        conditions.Where(it => !(it is XmlSkipScriptElement)).ForEach(e => e.ElseSkip++);
                        break;
                    }
                    // Trace for three conditions in one Or group: c1(1), skip(5), c2(1), skip(3),
                    // c3(1). Each earlier skip line is raised by 2 for each condition added after
                    // it.
                    case LogicOperatorScriptElement { OperatorScript: EOperatorScript.Or } logicOperator:
                        {
                            var operators = new List<XmlScriptElement>();
                            logicOperator.ScriptElements.ForEach(it =>
                            {
                                if (!(it is ConditionScriptElement condition) || condition.IsEmpty()) return;
                                var scriptElement = GetConditionDeviceScriptElement(condition, panel, tactics);
                                scriptElement.ElseSkip = 1;
                                // This is a reference check against the group's last child, so if
                                // that child is empty or is not a condition, the last kept
                                // condition is still followed by a skip line.
                                if (logicOperator.ScriptElements.Last() != it)
                                {
                                    var op = new XmlSkipScriptElement { ElseSkip = 1 };
                                    operators.Where(i => i is XmlSkipScriptElement).ForEach(m => m.ElseSkip += 2);
                                    operators.Add(scriptElement);
                                    operators.Add(op);
                                }
                                else
                                {
                                    operators.Where(i => i is XmlSkipScriptElement).ForEach(o => o.ElseSkip += 2);
                                    operators.Add(scriptElement);
                                }
                            });
                            // A group with no non-empty condition adds nothing, so it does not
                            // count toward operatorsCount.
                            if (operators.Count > 0) operatorsList.Add(operators);
                            break;
                        }
                    // Any other operator is flattened into the plain list as if its conditions
                    // were top-level. Only direct condition children are used; nested operators
                    // inside it produce no lines.
                    case LogicOperatorScriptElement and:
                        and.ScriptElements.ForEach(it =>
                        {
                            if (!(it is ConditionScriptElement condition) || condition.IsEmpty()) return;
                            var scriptElement = GetConditionDeviceScriptElement(condition, panel, tactics);
                            conditions.Add(scriptElement);
                            conditions.Where(e => !(e is XmlSkipScriptElement)).ForEach(g => g.ElseSkip++);
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// In Or mode, each top-level element in sorted order appends its lines directly to
        /// conditions, usually followed by a skip line. Each earlier skip line is widened to step
        /// over what comes after it.
        /// </summary>
        private static void BuildOrConditions(List<XmlScriptElement> conditions, List<ScriptElement> sortedElements, IAddress panel,
            IReadOnlyCollection<XmlScriptElement> actions, IList<Tactic> tactics)
        {
            sortedElements.ForEach(item =>
            {
                // Because conditions are sorted first, a top-level condition is the last element
                // only when the root has no nested operators.
                var isLast = sortedElements.Last() == item;

                switch (item)
                {
                    case ConditionScriptElement conditionScript:
                    {
                        // An empty condition is left out, and no skip line is added
                        // for it.
                        if (conditionScript.IsEmpty()) break;
                        var scriptElement = GetConditionDeviceScriptElement(conditionScript, panel, tactics);
                        // Trace with c1 and c2, where c2 is last, and 3 actions: c1(1), skip(1).
                        // Adding c2 raises that skip to 3, then c2(3) and skip(1) are added, and
                        // GetCurrentScript later drops the trailing skip.
                        scriptElement.ElseSkip = isLast ? (byte)actions.Count : (byte)1;
                        var skip = new XmlSkipScriptElement { ElseSkip = 1 };
                        conditions.Where(i => i is XmlSkipScriptElement).ForEach(it => it.ElseSkip += 2);
                        conditions.Add(scriptElement);
                        conditions.Add(skip);
                        break;
                    }
                    case LogicOperatorScriptElement { OperatorScript: EOperatorScript.Or } and:
                        and.ScriptElements.ForEach(it =>
                        {
                            if(!(it is ConditionScriptElement condition) || condition.IsEmpty()) return;
                            var scriptElement = GetConditionDeviceScriptElement(condition, panel, tactics);
                            scriptElement.ElseSkip = 1;
                            // Unlike the other skip lines, this one keeps the element type's
                            // default ElseSkip.
                            var skip = new XmlSkipScriptElement();
                            conditions.Where(i => i is XmlSkipScriptElement).ForEach(g => g.ElseSkip += 2);
                            conditions.Add(scriptElement);
                            conditions.Add(skip);
                        });
                        // For the last element, the trailing skip line is removed here, and the
                        // line now at the end gets ElseSkip equal to the number of actions.
                        if (isLast && conditions.Count > 0)
                        {
                            if (conditions.Last() != null && conditions.Last() is XmlSkipScriptElement)
                                conditions.Remove(conditions.Last());
                            conditions.Last().ElseSkip = (byte)actions.Count;
                        }

                        break;
                    case LogicOperatorScriptElement logicOperator:
                    {
                        var operators = new List<XmlScriptElement>();
                        logicOperator.ScriptElements.ForEach(it =>
                        {
                            if (!(it is ConditionScriptElement condition) || condition.IsEmpty()) return;
                            var scriptElement = GetConditionDeviceScriptElement(condition, panel, tactics);
                            // Each condition in the group is raised once for itself and once for
                            // each later one. With three conditions that are not last, the values
                            // are 3, 2, 1; when the group is last and there are 2 actions, the
                            // base is 1, giving 4, 3, 2.
                            scriptElement.ElseSkip = isLast ? (byte)(actions.Count - 1) : (byte)0;
                            operators.Add(scriptElement);
                            operators.ForEach(e => e.ElseSkip++);
                        });
                        // Earlier skip lines have to cross this whole group and its closing skip line as well.
                        conditions.Where(i => i is XmlSkipScriptElement).ForEach(it => it.ElseSkip += (byte)(operators.Count + 1));
                        conditions.AddRange(operators);
                        // The closing skip line keeps its default ElseSkip; when this group is
                        // last, GetCurrentScript removes it.
                        conditions.Add(new XmlSkipScriptElement());
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// Keeps the order of script.Actions, skipping actions that do not apply to this panel and
        /// kinds that map to null.
        /// </summary>
        private static List<XmlScriptElement> BuildActions(Script script, IAddress panel, IList<Tactic> tactics)
        {
            var result = new List<XmlScriptElement>();

            script.Actions.ForEach(item =>
            {
                if (!item.IsNeedPanelAction(panel)) return;
                // Zone actions use only the last dot segment of the element address, so "3.7"
                // gives "7". Timer and Flag turn the one-based Number into a zero-based index.
                // Tactic uses the tactic's position in tactics, which IndexOf returns as -1 when
                // it is absent.
                var type = item.EActionScript.GetActionScriptString();
                XmlScriptElement scriptElement = item.ConditionElement switch
                {
                    EConditionElement.Device => new XmlDeviceScriptElement
                    {
                        Type = type,
                        Device = item.Element.Device.Address.ToString()
                    },
                    EConditionElement.Zone => new XmlZoneScriptElement
                    {
                        Type = type,
                        Zone = item.Element.Address.Split('.').Last()
                    },
                    EConditionElement.Panel => new XmlPanelScriptElement { Type = type },
                    EConditionElement.Timer => new XmlTimerScriptElement
                    {
                        Type = type,
                        Timer = item.Number - 1,
                        Interval = item.Interval
                    },
                    EConditionElement.Flag => new XmlTacticScriptElement
                    {
                        Type = type,
                        FlagNum = item.Number - 1
                    },
                    EConditionElement.Tactic => new XmlTacticScriptElement
                    {
                        Type = type,
                        FlagNum = tactics.IndexOf(item.Tactic)
                    },
                    _ => null
                };
                if (scriptElement != null) result.Add(scriptElement);
            });

            return result;
        }

        /// <summary>
        /// Unlike BuildActions, which skips unmapped kinds, this method throws on an unknown
        /// condition kind.
        /// </summary>
        private static XmlScriptElement GetConditionDeviceScriptElement(ConditionScriptElement conditionScript, IAddress panel, IList<Tactic> tactics)
        {
            // A device or zone is local when the first dot segment of its address equals
            // panel.AddressString; for example "2.15" with panel "2" is local. All other kinds
            // count as not local.
            var isThisPanel = conditionScript.ConditionElement switch
            {
                EConditionElement.Device or EConditionElement.Zone => conditionScript.Element.Address.Split(".").First() == panel.AddressString,
                _ => false
            };
            var conditionScriptType = conditionScript.EConditionScript.GetConditionScriptString(isThisPanel);
            // A local device uses the device's own address and a local zone uses the last address
            // segment, while a remote element keeps its full dotted address. A panel condition
            // with no Element gets a null Panel.
            return conditionScript.ConditionElement switch
            {
                EConditionElement.Device => new XmlDeviceScriptElement
                {
                    Type = conditionScript.EConditionScript.GetConditionScriptString(isThisPanel),
                    Device = isThisPanel ? conditionScript.Element.Device.Address.ToString() : conditionScript.Element.Address,
                    State = conditionScript.DeviceScriptState.GetDeviceScriptStateString()
                },
                EConditionElement.Zone => new XmlZoneScriptElement
                {
                    Type = conditionScript.EConditionScript.GetConditionScriptString(isThisPanel),
                    Zone = isThisPanel ? conditionScript.Element.Address.Split(".").Last() : conditionScript.Element.Address,
                    State = conditionScript.ZoneScriptState.GetZoneScriptStateString()
                },
                EConditionElement.Panel => new XmlPanelScriptElement
                {
                    Type = conditionScriptType,
                    Panel = conditionScript.Element?.Address,
                    State = conditionScript.PanelScriptState.GetPanelScriptStateString()
                },
                EConditionElement.Timer => new XmlTimerScriptElement
                {
                    Type = conditionScriptType,
                    Timer = conditionScript.Number - 1
                },
                EConditionElement.Flag => new XmlTacticScriptElement
                {
                    Type = conditionScriptType,
                    FlagNum = conditionScript.Number - 1
                },
                EConditionElement.Tactic => new XmlTacticScriptElement
                {
                    Type = conditionScriptType,
                    FlagNum = tactics.IndexOf(conditionScript.Tactic)
                },
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
