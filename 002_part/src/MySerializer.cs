/// <summary>
/// Serializes a fixed set of 21 game data types to and from the protobuf wire format, using
/// per-type Write and Read overloads plugged into the protobuf-net TypeModel base. GetKeyImpl maps
/// a type to its index in knownTypes. Serialize and Deserialize switch on that index to the
/// matching overload, which recurses into nested messages between StartSubItem and EndSubItem.
/// Writers omit null strings, zero numbers and false flags, and write each element of a repeated
/// field under its own tag. Readers skip unknown field numbers and append each run of a repeated
/// field to the array the target already holds.
/// </summary>
public sealed class MySerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Position in this array is the key that GetKeyImpl returns and that Serialize and Deserialize
    /// switch on: index 0 is TranslationData and index 20 is CharacterUpgrade. Inserting or
    /// reordering an entry shifts every later key, so both switches would have to be renumbered
    /// with it. The array holds 21 entries, matching cases 0 to 20.
    /// </summary>
    private readonly global::System.Type[] knownTypes = new global::System.Type[]
    {
        typeof(global::TranslationData),
        typeof(global::GameDatabase),
        typeof(global::CharacterSetData),
        typeof(global::StageData),
        typeof(global::PlayerData),
        typeof(global::TowerData),
        typeof(global::UpgradeData),
        typeof(global::WalletLevel),
        typeof(global::ItemData),
        typeof(global::AIData),
        typeof(global::StampData),
        typeof(global::GatchaCategoryData),
        typeof(global::CharacterData),
        typeof(global::StageProgress),
        typeof(global::CharacterUpgradeData),
        typeof(global::CharacterItemData),
        typeof(global::ValueData),
        typeof(global::TowerUpgradeData),
        typeof(global::AISpawnData),
        typeof(global::GatchaUnitData),
        typeof(global::CharacterUpgrade)
    };
    /// <summary>
    /// Writes language as field 1 and each translations entry as its own field 2, both as
    /// length-delimited strings. A null language or a null translations array writes nothing for
    /// that field. The method has no sub-messages, so it never touches StartSubItem.
    /// </summary>
    private static void Write(global::TranslationData obj, global::ProtoBuf.ProtoWriter dest)
    {
        // A null language leaves field 1 out entirely, so a reader that starts from a fresh value
        // keeps language null.
        string val = obj.language;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }
        string[] arr = obj.translations;
        if (arr != null)
        {
            // The repeated field is written unpacked: every element gets its own field-2 header
            // instead of one header for the whole array. This is the layout that the reader's
            // TryReadFieldHeader loop expects.
            foreach (string val2 in arr)
            {
                // Null entries are dropped, so {a, null, b} goes out as two field-2 strings and
                // reads back as a two-entry array, with every element after the null shifted down
                // one place.
                if (val2 != null)
                {
                    // WireType.String is the length-delimited wire type, so each header is
                    // followed by the byte length of the string and then its bytes.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val2, dest);
                }
            }
        }
    }

    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0, which marks the end of the message or of the
    /// enclosing sub-item. Field 1 overwrites language, field 2 appends strings, and any other
    /// number is skipped. The method never creates obj; it assigns into the value passed in and
    /// returns it, so callers such as DeserializeTranslationData must keep the return value.
    /// </summary>
    private static global::TranslationData Read(global::TranslationData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // The nested tests route by field number. A header of 2 passes the first test, fails
            // the second, and runs the field-2 block. A header of 1 fails the first test and falls
            // through to the language assignment after the block.
            if (num != 1)
            {
                if (num != 2)
                {
                    // Unknown field numbers are consumed and thrown away, so they are not kept on
                    // obj and are gone if the object is written again.
                    source.SkipField();
                    continue;
                }

                // The current array is captured before reading so the new strings can be appended
                // after it. A field 2 that shows up in two separate runs, or a read into an object
                // that already has translations, extends the array rather than replacing it.
                string[] translations = obj.translations;
                global::System.Collections.Generic.List<string> list = new global::System.Collections.Generic.List<string>();
                // FieldNumber is the number of the header just consumed, here 2. It is handed to
                // TryReadFieldHeader so the loop continues only while the next header carries the
                // same number.
                int fieldNumber = source.FieldNumber;
                // The loop is a do-while because the outer loop has already consumed the first
                // element's header. TryReadFieldHeader consumes the next header only when it
                // matches, and otherwise leaves it for the outer ReadFieldHeader.
                do
                {
                    list.Add(source.ReadString());
                } while (source.TryReadFieldHeader(fieldNumber));
                int oldLength;
                if (translations == null)
                {
                    oldLength = 0;
                }
                else
                {
                    oldLength = translations.Length;
                }

                // oldLength is the old array length and also the insertion offset
                // for the new items. For example, 3 existing plus 2 read gives a 5-slot array,
                // with the old items at 0–2 and the new ones at 3–4.
                string[] array2 = new string[oldLength + list.Count];
                // Skipping the copy when oldLength is 0 also covers a null translations array, on
                // which CopyTo would throw.
                if (oldLength != 0)
                {
                    translations.CopyTo(array2, 0);
                }

                list.CopyTo(array2, oldLength);
                // A new array is assigned instead of resizing the old one, so anyone still holding
                // the previous array sees only its old entries.
                obj.translations = array2;
                continue;
            }

            // Field 1: if language appears twice in the stream, the later value overwrites the
            // earlier one, so the last one wins.
            obj.language = source.ReadString();
        }

        // The return value is how the filled value gets back to the caller. If the stream holds no
        // fields, the value passed in comes back unchanged.
        return obj;
    }

    /// <summary>
    /// Writes the root GameDatabase as fields 1 to 21, in order. Nested arrays become one
    /// length-delimited sub-message per element, defaultMainPlayerData is a single sub-message,
    /// mVersion is a Fixed32 float, and gameTips are plain strings. obj must not be null, because
    /// GetType is called on it before anything else.
    /// </summary>
    private static void Write(global::GameDatabase obj, global::ProtoBuf.ProtoWriter dest)
    {
        // An instance of a class derived from GameDatabase is rejected with
        // ThrowUnexpectedSubtype, because only the members of GameDatabase itself are written
        // below.
        if (obj.GetType() != typeof(GameDatabase))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::GameDatabase), obj.GetType());
        }

        // One token variable is reused for every sub-message. Each StartSubItem is closed by its
        // EndSubItem before the next one opens, so no two tokens are ever live at once.
        global::ProtoBuf.SubItemToken token;
        global::CharacterSetData[] array;
        if ((array = obj.charactersSets) != null)
        {
            // Field 1 elements are written with no null check and with a null instance passed to
            // StartSubItem. The items array below differs on both points: it skips null elements
            // and passes each element in.
            foreach (global::CharacterSetData obj2 in array)
            {
                // The header uses WireType.String, the length-delimited type used for embedded
                // messages. StartSubItem then opens a length-prefixed region, and EndSubItem
                // settles its length once the element's fields have been written.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        global::StageData[] array2;
        if ((array2 = obj.stageList) != null)
        {
            foreach (global::StageData obj3 in array2)
            {
                // Field 2: each stageList element becomes its own sub-message through
                // Write(StageData), in array order, and the reader appends them in that same
                // order.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj3, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 3 is a single sub-message, written only when defaultMainPlayerData is set. The
        // instance itself is passed to StartSubItem here, as it is for items, while the array
        // fields pass null.
        global::PlayerData defaultMainPlayerData = obj.defaultMainPlayerData;
        if (defaultMainPlayerData != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            // Passing the player to StartSubItem hands the writer the object it is about to nest.
            // Write(PlayerData) then checks its exact type before writing any member.
            token = global::ProtoBuf.ProtoWriter.StartSubItem(defaultMainPlayerData, dest);
            Write(defaultMainPlayerData, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }

        // Fields 4 and 16 both hold TowerData arrays, mainPlayerTowerUpgrade and opponentTowers.
        // Only their field numbers keep them apart on the wire, so writer and reader must agree on
        // which number is which.
        global::TowerData[] array3;
        if ((array3 = obj.mainPlayerTowerUpgrade) != null)
        {
            foreach (global::TowerData obj4 in array3)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj4, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Fields 5, 6, 7, 8, 10, 11, 12, 13 and 19 all carry UpgradeData arrays, written the same
        // way. The reader tells them apart only by number, so swapping two numbers on one side
        // would silently put the data in the wrong array.
        global::UpgradeData[] array4;
        if ((array4 = obj.defenseUpgrade) != null)
        {
            foreach (global::UpgradeData obj5 in array4)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj5, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 6, attackDamageUpgrade: each entry is a three-field UpgradeData sub-message. An
        // entry whose members are all zero is still written as an empty, zero-length element.
        global::UpgradeData[] array5;
        if ((array5 = obj.attackDamageUpgrade) != null)
        {
            foreach (global::UpgradeData obj6 in array5)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj6, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 7, attackRangeUpgrade, follows the same per-element pattern. A null array writes
        // no field 7 at all, which the reader cannot tell apart from an empty array.
        global::UpgradeData[] array6;
        if ((array6 = obj.attackRangeUpgrade) != null)
        {
            foreach (global::UpgradeData obj7 in array6)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj7, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 8, unitEfficiencyUpgrade: element order is kept exactly, so an index into this
        // array means the same thing after a round trip.
        global::UpgradeData[] array7;
        if ((array7 = obj.unitEfficiencyUpgrade) != null)
        {
            foreach (global::UpgradeData obj8 in array7)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj8, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 9 holds WalletLevel rather than UpgradeData, the one different element type in the
        // numbered run of upgrade arrays from 5 to 13.
        global::WalletLevel[] array8;
        if ((array8 = obj.walletCapacityUpgrade) != null)
        {
            foreach (global::WalletLevel obj9 in array8)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj9, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 10, productionSpeed: another UpgradeData array, written in the same unpacked,
        // one-sub-message-per-element form.
        global::UpgradeData[] array9;
        if ((array9 = obj.productionSpeed) != null)
        {
            foreach (global::UpgradeData obj10 in array9)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj10, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 11, accountingSkill: written in the same form, with a null instance passed to
        // StartSubItem.
        global::UpgradeData[] array10;
        if ((array10 = obj.accountingSkill) != null)
        {
            foreach (global::UpgradeData obj11 in array10)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj11, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 12, studyingSkill: the same UpgradeData pattern.
        global::UpgradeData[] array11;
        if ((array11 = obj.studyingSkill) != null)
        {
            foreach (global::UpgradeData obj12 in array11)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj12, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 13, energyCapacity: the last UpgradeData array before items. Field 19 adds one
        // more UpgradeData array after the other types.
        global::UpgradeData[] array12;
        if ((array12 = obj.energyCapacity) != null)
        {
            foreach (global::UpgradeData obj13 in array12)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj13, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 14, items, is the only array here whose elements are null-checked. A null ItemData
        // slot is dropped, so an array of five with one null reads back with four entries.
        global::ItemData[] array13;
        if ((array13 = obj.items) != null)
        {
            foreach (global::ItemData obj14 in array13)
            {
                if (obj14 != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
                    // The element itself is passed to StartSubItem, which the other arrays here do
                    // not do.
                    token = global::ProtoBuf.ProtoWriter.StartSubItem(obj14, dest);
                    Write(obj14, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
        }

        // mVersion is compared with 0f. A value of 0, or negative zero, writes nothing and reads
        // back as whatever the target already held. NaN compares unequal to zero and is written.
        float num = obj.mVersion;
        if (num != 0f)
        {
            // Fixed32 matches the four-byte encoding of WriteSingle, and the reader's ReadSingle
            // for field 15 expects the same wire type.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num, dest);
        }

        global::TowerData[] array14;
        if ((array14 = obj.opponentTowers) != null)
        {
            // Field 16, opponentTowers: written with the same Write(TowerData) as field 4, with
            // the elements taken in array order.
            foreach (global::TowerData obj15 in array14)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj15, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        global::AIData[] array15;
        if ((array15 = obj.aiList) != null)
        {
            // Field 17, aiList: each AIData sub-message carries its own four nested AISpawnData
            // arrays, so this loop writes two levels of nesting per element.
            foreach (global::AIData obj16 in array15)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj16, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        global::StampData[] array16;
        if ((array16 = obj.dailyStamps) != null)
        {
            // Field 18, dailyStamps: each StampData sub-message holds only strings. A stamp with
            // no item ids is still written as a zero-length element.
            foreach (global::StampData obj17 in array16)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj17, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        global::UpgradeData[] array17;
        if ((array17 = obj.attackSpeedUpgrade) != null)
        {
            // Field 19, attackSpeedUpgrade, is numbered after the other types although it holds
            // UpgradeData like fields 5 to 13.
            foreach (global::UpgradeData obj18 in array17)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj18, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Field 20 holds plain strings, so there is no sub-item, and null tips are dropped as in
        // TranslationData.
        string[] array18;
        if ((array18 = obj.gameTips) != null)
        {
            foreach (string val in array18)
            {
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }
            }
        }

        global::GatchaCategoryData[] array19;
        if ((array19 = obj.gatchas) != null)
        {
            // Field 21, gatchas, is the last field written. The reader's tests also end at 21, and
            // any higher number is skipped.
            foreach (global::GatchaCategoryData obj19 in array19)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj19, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }

    /// <summary>
    /// Reads a GameDatabase until the header reader returns 0. Unlike most readers here, it accepts
    /// a null obj and creates a GameDatabase on the first field it sees, or at the end if no field
    /// came, so a null start never produces a null result. Array fields append each run of
    /// same-numbered sub-messages to the existing array, field 3 merges into the existing
    /// defaultMainPlayerData, and field 15 overwrites mVersion.
    /// </summary>
    private static global::GameDatabase Read(global::GameDatabase obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // A return of 0 ends the loop, whether at the end of the stream or at the limit of an
        // enclosing sub-item set by the caller.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // The 21 nested tests each peel off one field number, and the handler for field k sits
            // right after the block guarded by num != k. Field 21 is therefore handled deepest and
            // field 1 at the bottom of the loop. For num = 15, the first fourteen tests pass, the
            // fifteenth fails, and the mVersion assignment after that block runs.
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    if (num != 7)
                                    {
                                        if (num != 8)
                                        {
                                            if (num != 9)
                                            {
                                                if (num != 10)
                                                {
                                                    if (num != 11)
                                                    {
                                                        if (num != 12)
                                                        {
                                                            if (num != 13)
                                                            {
                                                                if (num != 14)
                                                                {
                                                                    if (num != 15)
                                                                    {
                                                                        if (num != 16)
                                                                        {
                                                                            if (num != 17)
                                                                            {
                                                                                if (num != 18)
                                                                                {
                                                                                    if (num != 19)
                                                                                    {
                                                                                        if (num != 20)
                                                                                        {
                                                                                            if (num != 21)
                                                                                            {
                                                                                                // An unknown field still forces the object to exist,
                                                                                                // so a stream made only of unknown fields yields an
                                                                                                // empty GameDatabase.
                                                                                                if (obj == null)
                                                                                                {
                                                                                                    obj = new global::GameDatabase();
                                                                                                }

                                                                                                // Any number outside 1 to 21 is skipped and not
                                                                                                // kept.
                                                                                                source.SkipField();
                                                                                                continue;
                                                                                            }

                                                                                            // Each handler repeats the null check because any
                                                                                            // field may be the first one in the stream.
                                                                                            if (obj == null)
                                                                                            {
                                                                                                obj = new global::GameDatabase();
                                                                                            }

                                                                                            // gatchas is captured before the run is read, and
                                                                                            // the new elements are appended after it. A second,
                                                                                            // separate run of field 21 later in the stream
                                                                                            // extends the array again.
                                                                                            global::GatchaCategoryData[] gatchas = obj.gatchas;
                                                                                            global::System.Collections.Generic.List<global::GatchaCategoryData> gatchasList = new global::System.Collections.Generic.List<global::GatchaCategoryData>();
                                                                                            // This stays 21 for the whole run;
                                                                                            // TryReadFieldHeader(21) keeps the loop going only
                                                                                            // while the next header is also 21.
                                                                                            int gatchasNumber = source.FieldNumber;
                                                                                            do
                                                                                            {
                                                                                                // Each element is a length-delimited sub-message.
                                                                                                // StartSubItem limits the reader to that element's
                                                                                                // bytes, so the inner Read stops at its end when
                                                                                                // ReadFieldHeader returns 0, and EndSubItem restores
                                                                                                // the outer limit before the next header is read.
                                                                                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                                                                // Each element starts from
                                                                                                // default(GatchaCategoryData), and the value
                                                                                                // returned by Read is what gets stored in the list.
                                                                                                gatchasList.Add(Read(default(global::GatchaCategoryData), source));
                                                                                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                                                            } while (source.TryReadFieldHeader(gatchasNumber));
                                                                                            global::GatchaCategoryData[] gatchasOld = gatchas;
                                                                                            int gatchasSize;
                                                                                            if (gatchasOld == null)
                                                                                            {
                                                                                                gatchasSize = 0;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                gatchasSize = gatchasOld.Length;
                                                                                            }

                                                                                            // Worked example: if gatchas already holds 2 entries
                                                                                            // and this run reads 3, the new array has 5 slots,
                                                                                            // with the old entries at 0 and 1 and the new ones
                                                                                            // at 2 to 4.
                                                                                            global::GatchaCategoryData[] gatchasNew = new global::GatchaCategoryData[gatchasSize + gatchasList.Count];
                                                                                            // A null old array counts as size 0, and the copy is
                                                                                            // skipped, so CopyTo is never called on null.
                                                                                            if (gatchasSize != 0)
                                                                                            {
                                                                                                gatchas.CopyTo(gatchasNew, 0);
                                                                                            }

                                                                                            gatchasList.CopyTo(gatchasNew, gatchasSize);
                                                                                            obj.gatchas = gatchasNew;
                                                                                            continue;
                                                                                        }

                                                                                        if (obj == null)
                                                                                        {
                                                                                            obj = new global::GameDatabase();
                                                                                        }

                                                                                        // Field 20: gameTips strings are collected the same
                                                                                        // way, with no sub-item because each entry is a bare
                                                                                        // string.
                                                                                        string[] gameTips = obj.gameTips;
                                                                                        global::System.Collections.Generic.List<string> gameTipsList = new global::System.Collections.Generic.List<string>();
                                                                                        int gameTipsNumber = source.FieldNumber;
                                                                                        do
                                                                                        {
                                                                                            // ReadString reads the length-prefixed bytes of one
                                                                                            // tip. A run of five consecutive field-20 headers
                                                                                            // fills the list with five strings before the array
                                                                                            // is rebuilt once.
                                                                                            gameTipsList.Add(source.ReadString());
                                                                                        } while (source.TryReadFieldHeader(gameTipsNumber));
                                                                                        string[] gameTipsOld = gameTips;
                                                                                        int gameTipsSize;
                                                                                        if (gameTipsOld == null)
                                                                                        {
                                                                                            gameTipsSize = 0;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            gameTipsSize = gameTipsOld.Length;
                                                                                        }

                                                                                        string[] gameTipsNew = new string[gameTipsSize + gameTipsList.Count];
                                                                                        if (gameTipsSize != 0)
                                                                                        {
                                                                                            gameTips.CopyTo(gameTipsNew, 0);
                                                                                        }

                                                                                        gameTipsList.CopyTo(gameTipsNew, gameTipsSize);
                                                                                        obj.gameTips = gameTipsNew;
                                                                                        continue;
                                                                                    }

                                                                                    if (obj == null)
                                                                                    {
                                                                                        obj = new global::GameDatabase();
                                                                                    }

                                                                                    // Field 19, attackSpeedUpgrade, is read with the
                                                                                    // same Read(UpgradeData) as fields 5 to 8 and 10 to
                                                                                    // 13, and stored in its own array.
                                                                                    global::UpgradeData[] attackSpeedUpgrade = obj.attackSpeedUpgrade;
                                                                                    global::System.Collections.Generic.List<global::UpgradeData> attackSpeedList = new global::System.Collections.Generic.List<global::UpgradeData>();
                                                                                    int attackSpeedNumber = source.FieldNumber;
                                                                                    do
                                                                                    {
                                                                                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                                                        attackSpeedList.Add(Read(default(global::UpgradeData), source));
                                                                                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                                                    } while (source.TryReadFieldHeader(attackSpeedNumber));
                                                                                    global::UpgradeData[] attackSpeedOld = attackSpeedUpgrade;
                                                                                    int attackSpeedSize;
                                                                                    if (attackSpeedOld == null)
                                                                                    {
                                                                                        attackSpeedSize = 0;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        attackSpeedSize = attackSpeedOld.Length;
                                                                                    }

                                                                                    // Worked example: with no earlier attackSpeedUpgrade
                                                                                    // and a run of 4, the size is 0 + 4, the copy of old
                                                                                    // entries is skipped, and the list fills slots 0 to
                                                                                    // 3.
                                                                                    global::UpgradeData[] attackSpeedNew = new global::UpgradeData[attackSpeedSize + attackSpeedList.Count];
                                                                                    if (attackSpeedSize != 0)
                                                                                    {
                                                                                        attackSpeedUpgrade.CopyTo(attackSpeedNew, 0);
                                                                                    }

                                                                                    attackSpeedList.CopyTo(attackSpeedNew, attackSpeedSize);
                                                                                    obj.attackSpeedUpgrade = attackSpeedNew;
                                                                                    continue;
                                                                                }

                                                                                if (obj == null)
                                                                                {
                                                                                    obj = new global::GameDatabase();
                                                                                }

                                                                                // Field 18: dailyStamps. Each element is a StampData
                                                                                // sub-message whose reader appends item id strings.
                                                                                global::StampData[] dailyStamps = obj.dailyStamps;
                                                                                global::System.Collections.Generic.List<global::StampData> dailyStampsList = new global::System.Collections.Generic.List<global::StampData>();
                                                                                int dailyStampsNumber = source.FieldNumber;
                                                                                do
                                                                                {
                                                                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                                                    // Each stamp starts from default(StampData), so a
                                                                                    // zero-length sub-message still adds one stamp, with
                                                                                    // no item ids, to the list.
                                                                                    dailyStampsList.Add(Read(default(global::StampData), source));
                                                                                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                                                } while (source.TryReadFieldHeader(dailyStampsNumber));
                                                                                global::StampData[] dailyStampsOld = dailyStamps;
                                                                                int dailyStampsSize;
                                                                                if (dailyStampsOld == null)
                                                                                {
                                                                                    dailyStampsSize = 0;
                                                                                }
                                                                                else
                                                                                {
                                                                                    dailyStampsSize = dailyStampsOld.Length;
                                                                                }

                                                                                global::StampData[] dailyStampsNew = new global::StampData[dailyStampsSize + dailyStampsList.Count];
                                                                                if (dailyStampsSize != 0)
                                                                                {
                                                                                    dailyStamps.CopyTo(dailyStampsNew, 0);
                                                                                }

                                                                                dailyStampsList.CopyTo(dailyStampsNew, dailyStampsSize);
                                                                                obj.dailyStamps = dailyStampsNew;
                                                                                continue;
                                                                            }

                                                                            if (obj == null)
                                                                            {
                                                                                obj = new global::GameDatabase();
                                                                            }

                                                                            // Field 17: aiList elements go through Read(AIData),
                                                                            // which itself appends up to four AISpawnData arrays
                                                                            // inside each element's sub-item.
                                                                            global::AIData[] aiList = obj.aiList;
                                                                            global::System.Collections.Generic.List<global::AIData> aiListList = new global::System.Collections.Generic.List<global::AIData>();
                                                                            int aiListNumber = source.FieldNumber;
                                                                            do
                                                                            {
                                                                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                                                aiListList.Add(Read(default(global::AIData), source));
                                                                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                                            } while (source.TryReadFieldHeader(aiListNumber));
                                                                            global::AIData[] aiListOld = aiList;
                                                                            int aiListSize;
                                                                            if (aiListOld == null)
                                                                            {
                                                                                aiListSize = 0;
                                                                            }
                                                                            else
                                                                            {
                                                                                aiListSize = aiListOld.Length;
                                                                            }

                                                                            global::AIData[] aiListNew = new global::AIData[aiListSize + aiListList.Count];
                                                                            if (aiListSize != 0)
                                                                            {
                                                                                aiList.CopyTo(aiListNew, 0);
                                                                            }

                                                                            aiListList.CopyTo(aiListNew, aiListSize);
                                                                            obj.aiList = aiListNew;
                                                                            continue;
                                                                        }

                                                                        if (obj == null)
                                                                        {
                                                                            obj = new global::GameDatabase();
                                                                        }

                                                                        // Field 16: opponentTowers uses the same TowerData
                                                                        // reader as field 4, but its elements are stored in
                                                                        // a separate array.
                                                                        global::TowerData[] opponentTowers = obj.opponentTowers;
                                                                        global::System.Collections.Generic.List<global::TowerData> opponentTowersList = new global::System.Collections.Generic.List<global::TowerData>();
                                                                        int opponentTowersNumber = source.FieldNumber;
                                                                        do
                                                                        {
                                                                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                                            // The sub-item limit set just above keeps the nested
                                                                            // Read(TowerData) from reading past this tower into
                                                                            // the next field-16 header.
                                                                            opponentTowersList.Add(Read(default(global::TowerData), source));
                                                                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                                        } while (source.TryReadFieldHeader(opponentTowersNumber));
                                                                        global::TowerData[] opponentTowersOld = opponentTowers;
                                                                        int opponentTowersSize;
                                                                        if (opponentTowersOld == null)
                                                                        {
                                                                            opponentTowersSize = 0;
                                                                        }
                                                                        else
                                                                        {
                                                                            opponentTowersSize = opponentTowersOld.Length;
                                                                        }

                                                                        global::TowerData[] opponentTowersNew = new global::TowerData[opponentTowersSize + opponentTowersList.Count];
                                                                        if (opponentTowersSize != 0)
                                                                        {
                                                                            opponentTowers.CopyTo(opponentTowersNew, 0);
                                                                        }

                                                                        opponentTowersList.CopyTo(opponentTowersNew, opponentTowersSize);
                                                                        obj.opponentTowers = opponentTowersNew;
                                                                        continue;
                                                                    }

                                                                    if (obj == null)
                                                                    {
                                                                        obj = new global::GameDatabase();
                                                                    }

                                                                    // Field 15: ReadSingle reads the four-byte float
                                                                    // written under Fixed32. A later field 15 overwrites
                                                                    // an earlier one.
                                                                    obj.mVersion = source.ReadSingle();
                                                                    continue;
                                                                }

                                                                if (obj == null)
                                                                {
                                                                    obj = new global::GameDatabase();
                                                                }

                                                                // Field 14: items is the only array here whose
                                                                // elements are read from a null start, so
                                                                // Read(ItemData) creates each element itself.
                                                                global::ItemData[] items = obj.items;
                                                                global::System.Collections.Generic.List<global::ItemData> itemsList = new global::System.Collections.Generic.List<global::ItemData>();
                                                                int itemsNumber = source.FieldNumber;
                                                                do
                                                                {
                                                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                                    // The null is cast to ItemData so overload
                                                                    // resolution picks the ItemData reader. That reader
                                                                    // then allocates a fresh ItemData for every element,
                                                                    // so no two entries share an object.
                                                                    itemsList.Add(Read((global::ItemData)null, source));
                                                                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                                } while (source.TryReadFieldHeader(itemsNumber));
                                                                global::ItemData[] itemsOld = items;
                                                                int itemsSize;
                                                                if (itemsOld == null)
                                                                {
                                                                    itemsSize = 0;
                                                                }
                                                                else
                                                                {
                                                                    itemsSize = itemsOld.Length;
                                                                }

                                                                // Worked example: 1 existing item plus a run of 2
                                                                // gives 3 slots, with the old item kept at index 0.
                                                                global::ItemData[] itemsNew = new global::ItemData[itemsSize + itemsList.Count];
                                                                if (itemsSize != 0)
                                                                {
                                                                    items.CopyTo(itemsNew, 0);
                                                                }

                                                                itemsList.CopyTo(itemsNew, itemsSize);
                                                                obj.items = itemsNew;
                                                                continue;
                                                            }

                                                            if (obj == null)
                                                            {
                                                                obj = new global::GameDatabase();
                                                            }

                                                            // Field 13: energyCapacity, another UpgradeData run
                                                            // appended to whatever the target already holds.
                                                            global::UpgradeData[] energyCapacity = obj.energyCapacity;
                                                            global::System.Collections.Generic.List<global::UpgradeData> energyCapacityList = new global::System.Collections.Generic.List<global::UpgradeData>();
                                                            int energyCapacityNumber = source.FieldNumber;
                                                            do
                                                            {
                                                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                                energyCapacityList.Add(Read(default(global::UpgradeData), source));
                                                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                            } while (source.TryReadFieldHeader(energyCapacityNumber));
                                                            global::UpgradeData[] energyCapacityOld = energyCapacity;
                                                            int energyCapacitySize;
                                                            if (energyCapacityOld == null)
                                                            {
                                                                energyCapacitySize = 0;
                                                            }
                                                            else
                                                            {
                                                                energyCapacitySize = energyCapacityOld.Length;
                                                            }

                                                            global::UpgradeData[] energyCapacityNew = new global::UpgradeData[energyCapacitySize + energyCapacityList.Count];
                                                            if (energyCapacitySize != 0)
                                                            {
                                                                energyCapacity.CopyTo(energyCapacityNew, 0);
                                                            }

                                                            energyCapacityList.CopyTo(energyCapacityNew, energyCapacitySize);
                                                            obj.energyCapacity = energyCapacityNew;
                                                            continue;
                                                        }

                                                        if (obj == null)
                                                        {
                                                            obj = new global::GameDatabase();
                                                        }

                                                        // Field 12: studyingSkill, read and appended the
                                                        // same way.
                                                        global::UpgradeData[] studyingSkill = obj.studyingSkill;
                                                        global::System.Collections.Generic.List<global::UpgradeData> studyingSkillList = new global::System.Collections.Generic.List<global::UpgradeData>();
                                                        int studyingSkillNumber = source.FieldNumber;
                                                        do
                                                        {
                                                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                            studyingSkillList.Add(Read(default(global::UpgradeData), source));
                                                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                        } while (source.TryReadFieldHeader(studyingSkillNumber));
                                                        global::UpgradeData[] studyingSkillOld = studyingSkill;
                                                        int studyingSkillSize;
                                                        if (studyingSkillOld == null)
                                                        {
                                                            studyingSkillSize = 0;
                                                        }
                                                        else
                                                        {
                                                            studyingSkillSize = studyingSkillOld.Length;
                                                        }

                                                        global::UpgradeData[] studyingSkillNew = new global::UpgradeData[studyingSkillSize + studyingSkillList.Count];
                                                        if (studyingSkillSize != 0)
                                                        {
                                                            studyingSkill.CopyTo(studyingSkillNew, 0);
                                                        }

                                                        studyingSkillList.CopyTo(studyingSkillNew, studyingSkillSize);
                                                        obj.studyingSkill = studyingSkillNew;
                                                        continue;
                                                    }

                                                    if (obj == null)
                                                    {
                                                        obj = new global::GameDatabase();
                                                    }

                                                    // Field 11: accountingSkill. If the stream carries
                                                    // field 11 as 11, 11, then 14, then 11, the array
                                                    // ends with three entries, in stream order.
                                                    global::UpgradeData[] accountingSkill = obj.accountingSkill;
                                                    global::System.Collections.Generic.List<global::UpgradeData> accountingSkillList = new global::System.Collections.Generic.List<global::UpgradeData>();
                                                    int accountingSkillNumber = source.FieldNumber;
                                                    do
                                                    {
                                                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                        accountingSkillList.Add(Read(default(global::UpgradeData), source));
                                                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                    } while (source.TryReadFieldHeader(accountingSkillNumber));
                                                    global::UpgradeData[] accountingSkillOld = accountingSkill;
                                                    int accountingSkillSize;
                                                    if (accountingSkillOld == null)
                                                    {
                                                        accountingSkillSize = 0;
                                                    }
                                                    else
                                                    {
                                                        accountingSkillSize = accountingSkillOld.Length;
                                                    }

                                                    global::UpgradeData[] accountingSkillNew = new global::UpgradeData[accountingSkillSize + accountingSkillList.Count];
                                                    if (accountingSkillSize != 0)
                                                    {
                                                        accountingSkill.CopyTo(accountingSkillNew, 0);
                                                    }

                                                    accountingSkillList.CopyTo(accountingSkillNew, accountingSkillSize);
                                                    obj.accountingSkill = accountingSkillNew;
                                                    continue;
                                                }

                                                if (obj == null)
                                                {
                                                    obj = new global::GameDatabase();
                                                }

                                                // Field 10: productionSpeed, appended run by run.
                                                global::UpgradeData[] productionSpeed = obj.productionSpeed;
                                                global::System.Collections.Generic.List<global::UpgradeData> productionSpeedList = new global::System.Collections.Generic.List<global::UpgradeData>();
                                                int productionSpeedNumber = source.FieldNumber;
                                                do
                                                {
                                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                    productionSpeedList.Add(Read(default(global::UpgradeData), source));
                                                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                } while (source.TryReadFieldHeader(productionSpeedNumber));
                                                global::UpgradeData[] productionSpeedOld = productionSpeed;
                                                int productionSpeedSize;
                                                if (productionSpeedOld == null)
                                                {
                                                    productionSpeedSize = 0;
                                                }
                                                else
                                                {
                                                    productionSpeedSize = productionSpeedOld.Length;
                                                }

                                                global::UpgradeData[] productionSpeedNew = new global::UpgradeData[productionSpeedSize + productionSpeedList.Count];
                                                if (productionSpeedSize != 0)
                                                {
                                                    productionSpeed.CopyTo(productionSpeedNew, 0);
                                                }

                                                productionSpeedList.CopyTo(productionSpeedNew, productionSpeedSize);
                                                obj.productionSpeed = productionSpeedNew;
                                                continue;
                                            }

                                            if (obj == null)
                                            {
                                                obj = new global::GameDatabase();
                                            }

                                            // Field 9: walletCapacityUpgrade holds WalletLevel
                                            // elements, the one non-UpgradeData type among fields
                                            // 5 to 13.
                                            global::WalletLevel[] walletCapacityUpgrade = obj.walletCapacityUpgrade;
                                            global::System.Collections.Generic.List<global::WalletLevel> walletList = new global::System.Collections.Generic.List<global::WalletLevel>();
                                            int walletNumber = source.FieldNumber;
                                            do
                                            {
                                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                // Each WalletLevel starts from its default, so any
                                                // of its five fields missing in the stream stays
                                                // zero.
                                                walletList.Add(Read(default(global::WalletLevel), source));
                                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                            } while (source.TryReadFieldHeader(walletNumber));
                                            global::WalletLevel[] walletOld = walletCapacityUpgrade;
                                            int walletSize;
                                            if (walletOld == null)
                                            {
                                                walletSize = 0;
                                            }
                                            else
                                            {
                                                walletSize = walletOld.Length;
                                            }

                                            global::WalletLevel[] walletNew = new global::WalletLevel[walletSize + walletList.Count];
                                            if (walletSize != 0)
                                            {
                                                walletCapacityUpgrade.CopyTo(walletNew, 0);
                                            }

                                            walletList.CopyTo(walletNew, walletSize);
                                            obj.walletCapacityUpgrade = walletNew;
                                            continue;
                                        }

                                        if (obj == null)
                                        {
                                            obj = new global::GameDatabase();
                                        }

                                        // Field 8: unitEfficiencyUpgrade.
                                        global::UpgradeData[] unitEfficiencyUpgrade = obj.unitEfficiencyUpgrade;
                                        global::System.Collections.Generic.List<global::UpgradeData> unitEfficiencyList = new global::System.Collections.Generic.List<global::UpgradeData>();
                                        int unitEfficiencyNumber = source.FieldNumber;
                                        do
                                        {
                                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                            unitEfficiencyList.Add(Read(default(global::UpgradeData), source));
                                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                        } while (source.TryReadFieldHeader(unitEfficiencyNumber));
                                        global::UpgradeData[] unitEfficiencyOld = unitEfficiencyUpgrade;
                                        int unitEfficiencySize;
                                        if (unitEfficiencyOld == null)
                                        {
                                            unitEfficiencySize = 0;
                                        }
                                        else
                                        {
                                            unitEfficiencySize = unitEfficiencyOld.Length;
                                        }

                                        global::UpgradeData[] unitEfficiencyNew = new global::UpgradeData[unitEfficiencySize + unitEfficiencyList.Count];
                                        if (unitEfficiencySize != 0)
                                        {
                                            unitEfficiencyUpgrade.CopyTo(unitEfficiencyNew, 0);
                                        }

                                        unitEfficiencyList.CopyTo(unitEfficiencyNew, unitEfficiencySize);
                                        obj.unitEfficiencyUpgrade = unitEfficiencyNew;
                                        continue;
                                    }

                                    if (obj == null)
                                    {
                                        obj = new global::GameDatabase();
                                    }

                                    // Field 7: attackRangeUpgrade.
                                    global::UpgradeData[] attackRangeUpgrade = obj.attackRangeUpgrade;
                                    global::System.Collections.Generic.List<global::UpgradeData> attackRangeList = new global::System.Collections.Generic.List<global::UpgradeData>();
                                    int attackRangeNumber = source.FieldNumber;
                                    do
                                    {
                                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                        attackRangeList.Add(Read(default(global::UpgradeData), source));
                                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                    } while (source.TryReadFieldHeader(attackRangeNumber));
                                    global::UpgradeData[] attackRangeOld = attackRangeUpgrade;
                                    int attackRangeSize;
                                    if (attackRangeOld == null)
                                    {
                                        attackRangeSize = 0;
                                    }
                                    else
                                    {
                                        attackRangeSize = attackRangeOld.Length;
                                    }

                                    global::UpgradeData[] attackRangeNew = new global::UpgradeData[attackRangeSize + attackRangeList.Count];
                                    if (attackRangeSize != 0)
                                    {
                                        attackRangeUpgrade.CopyTo(attackRangeNew, 0);
                                    }

                                    attackRangeList.CopyTo(attackRangeNew, attackRangeSize);
                                    obj.attackRangeUpgrade = attackRangeNew;
                                    continue;
                                }

                                if (obj == null)
                                {
                                    obj = new global::GameDatabase();
                                }

                                // Field 6: attackDamageUpgrade.
                                global::UpgradeData[] attackDamageUpgrade = obj.attackDamageUpgrade;
                                global::System.Collections.Generic.List<global::UpgradeData> attackDamageList = new global::System.Collections.Generic.List<global::UpgradeData>();
                                int attackDamageNumber = source.FieldNumber;
                                do
                                {
                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                    attackDamageList.Add(Read(default(global::UpgradeData), source));
                                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                } while (source.TryReadFieldHeader(attackDamageNumber));
                                global::UpgradeData[] attackDamageOld = attackDamageUpgrade;
                                int attackDamageSize;
                                if (attackDamageOld == null)
                                {
                                    attackDamageSize = 0;
                                }
                                else
                                {
                                    attackDamageSize = attackDamageOld.Length;
                                }

                                global::UpgradeData[] attackDamageNew = new global::UpgradeData[attackDamageSize + attackDamageList.Count];
                                if (attackDamageSize != 0)
                                {
                                    attackDamageUpgrade.CopyTo(attackDamageNew, 0);
                                }

                                attackDamageList.CopyTo(attackDamageNew, attackDamageSize);
                                obj.attackDamageUpgrade = attackDamageNew;
                                continue;
                            }

                            if (obj == null)
                            {
                                obj = new global::GameDatabase();
                            }

                            // Field 5: defenseUpgrade, the lowest-numbered UpgradeData array.
                            global::UpgradeData[] defenseUpgrade = obj.defenseUpgrade;
                            global::System.Collections.Generic.List<global::UpgradeData> defenseList = new global::System.Collections.Generic.List<global::UpgradeData>();
                            int defenseNumber = source.FieldNumber;
                            do
                            {
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                defenseList.Add(Read(default(global::UpgradeData), source));
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            } while (source.TryReadFieldHeader(defenseNumber));
                            global::UpgradeData[] defenseOld = defenseUpgrade;
                            int defenseSize;
                            if (defenseOld == null)
                            {
                                defenseSize = 0;
                            }
                            else
                            {
                                defenseSize = defenseOld.Length;
                            }

                            global::UpgradeData[] defenseNew = new global::UpgradeData[defenseSize + defenseList.Count];
                            if (defenseSize != 0)
                            {
                                defenseUpgrade.CopyTo(defenseNew, 0);
                            }

                            defenseList.CopyTo(defenseNew, defenseSize);
                            obj.defenseUpgrade = defenseNew;
                            continue;
                        }

                        if (obj == null)
                        {
                            obj = new global::GameDatabase();
                        }

                        // Field 4: mainPlayerTowerUpgrade, read with the same TowerData reader as
                        // field 16 but kept in its own array.
                        global::TowerData[] mainPlayerTowerUpgrade = obj.mainPlayerTowerUpgrade;
                        global::System.Collections.Generic.List<global::TowerData> mainTowerList = new global::System.Collections.Generic.List<global::TowerData>();
                        int mainTowerNumber = source.FieldNumber;
                        do
                        {
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            mainTowerList.Add(Read(default(global::TowerData), source));
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } while (source.TryReadFieldHeader(mainTowerNumber));
                        global::TowerData[] mainTowerOld = mainPlayerTowerUpgrade;
                        int mainTowerSize;
                        if (mainTowerOld == null)
                        {
                            mainTowerSize = 0;
                        }
                        else
                        {
                            mainTowerSize = mainTowerOld.Length;
                        }

                        global::TowerData[] mainTowerNew = new global::TowerData[mainTowerSize + mainTowerList.Count];
                        if (mainTowerSize != 0)
                        {
                            mainPlayerTowerUpgrade.CopyTo(mainTowerNew, 0);
                        }

                        mainTowerList.CopyTo(mainTowerNew, mainTowerSize);
                        obj.mainPlayerTowerUpgrade = mainTowerNew;
                        continue;
                    }

                    if (obj == null)
                    {
                        obj = new global::GameDatabase();
                    }

                    // The existing defaultMainPlayerData, which may be null, is handed to
                    // Read(PlayerData). A field 3 that appears twice therefore merges the second
                    // message into the first instead of replacing it, and a null start makes
                    // Read(PlayerData) create the object.
                    global::PlayerData defaultMainPlayerData = obj.defaultMainPlayerData;
                    // Field 3 is a single sub-message, not a run, so there is no
                    // TryReadFieldHeader loop here.
                    global::ProtoBuf.SubItemToken playerToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::PlayerData playerData = Read(defaultMainPlayerData, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(playerToken, source);
                    // The assignment is needed even when merging, because Read(PlayerData) may
                    // have created a new object from a null start.
                    obj.defaultMainPlayerData = playerData;
                    continue;
                }

                if (obj == null)
                {
                    obj = new global::GameDatabase();
                }

                // Field 2: stageList. For headers 2, 2, 3, 2, the first run fills two stages,
                // field 3 is handled, and the lone final field 2 then grows the array to three.
                global::StageData[] stageList = obj.stageList;
                global::System.Collections.Generic.List<global::StageData> stageListList = new global::System.Collections.Generic.List<global::StageData>();
                int stageListNumber = source.FieldNumber;
                do
                {
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    stageListList.Add(Read(default(global::StageData), source));
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                } while (source.TryReadFieldHeader(stageListNumber));
                global::StageData[] stageListOld = stageList;
                int stageListSize;
                if (stageListOld == null)
                {
                    stageListSize = 0;
                }
                else
                {
                    stageListSize = stageListOld.Length;
                }

                global::StageData[] stageListNew = new global::StageData[stageListSize + stageListList.Count];
                if (stageListSize != 0)
                {
                    stageList.CopyTo(stageListNew, 0);
                }

                stageListList.CopyTo(stageListNew, stageListSize);
                obj.stageList = stageListNew;
                continue;
            }

            if (obj == null)
            {
                obj = new global::GameDatabase();
            }

            // Field 1: charactersSets. It is handled after every other test has failed, at the
            // bottom of the loop body, which is why no continue follows it.
            global::CharacterSetData[] charactersSets = obj.charactersSets;
            global::System.Collections.Generic.List<global::CharacterSetData> charactersSetsList = new global::System.Collections.Generic.List<global::CharacterSetData>();
            int charactersSetsNumber = source.FieldNumber;
            do
            {
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                // Each set starts from default(CharacterSetData), and its own reader appends the
                // CharacterData entries found inside this sub-item.
                charactersSetsList.Add(Read(default(global::CharacterSetData), source));
                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
            } while (source.TryReadFieldHeader(charactersSetsNumber));
            global::CharacterSetData[] charactersSetsOld = charactersSets;
            int charactersSetsSize;
            if (charactersSetsOld == null)
            {
                charactersSetsSize = 0;
            }
            else
            {
                charactersSetsSize = charactersSetsOld.Length;
            }

            global::CharacterSetData[] charactersSetsNew = new global::CharacterSetData[charactersSetsSize + charactersSetsList.Count];
            if (charactersSetsSize != 0)
            {
                charactersSets.CopyTo(charactersSetsNew, 0);
            }

            charactersSetsList.CopyTo(charactersSetsNew, charactersSetsSize);
            obj.charactersSets = charactersSetsNew;
        }

        // If obj was null and the stream ended before any field, a new GameDatabase is still
        // returned rather than null.
        if (obj == null)
        {
            obj = new global::GameDatabase();
        }

        return obj;
    }

    /// <summary>
    /// Writes a character set as its id (field 1) and its characters (field 2, one sub-message
    /// each). CharacterData is a struct, so elements need no null check.
    /// </summary>
    private static void Write(global::CharacterSetData obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Field 1, id, is written before the characters, but the reader accepts the two fields in
        // either order.
        string val = obj.id;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        global::CharacterData[] array;
        if ((array = obj.characters) != null)
        {
            foreach (global::CharacterData obj2 in array)
            {
                // One field-2 sub-message per character, written through Write(CharacterData) and
                // closed with EndSubItem before the next one opens.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }

    /// <summary>
    /// Fills the CharacterSetData passed in: field 1 sets id, each run of field 2 appends
    /// CharacterData values read from default starts, and other numbers are skipped. No
    /// CharacterSetData is allocated here, so the result reaches the caller only through the return
    /// value.
    /// </summary>
    private static global::CharacterSetData Read(global::CharacterSetData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    // Numbers other than 1 and 2 are skipped, so a set read this way keeps only
                    // its id and characters.
                    source.SkipField();
                    continue;
                }

                global::CharacterData[] characters = obj.characters;
                global::System.Collections.Generic.List<global::CharacterData> list = new global::System.Collections.Generic.List<global::CharacterData>();
                // Worked trace: headers 2, 2, 1 give one run of two characters, then the id.
                // Headers 2, 1, 2 give two runs of one, and the second run grows the array from 1
                // to 2.
                int fieldNumber = source.FieldNumber;
                do
                {
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Each character begins from default(CharacterData), so fields absent from the
                    // stream keep their zero or null defaults.
                    list.Add(Read(default(global::CharacterData), source));
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                } while (source.TryReadFieldHeader(fieldNumber));
                int oldLength;
                if (characters == null)
                {
                    oldLength = 0;
                }
                else
                {
                    oldLength = characters.Length;
                }

                // The new array is sized to hold the kept entries plus this run; an existing 2
                // plus a run of 3 gives 5.
                global::CharacterData[] array2 = new global::CharacterData[oldLength + list.Count];
                if (oldLength != 0)
                {
                    characters.CopyTo(array2, 0);
                }

                list.CopyTo(array2, oldLength);
                obj.characters = array2;
                continue;
            }

            // Field 1: the last id in the stream wins.
            obj.id = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes a stage's 17 fields, of which only characterUnlocked repeats. Integers go out as
    /// varints and floats as Fixed32, and each is skipped when zero, so a stage with latitude 0 and
    /// longitude 0 writes neither field.
    /// </summary>
    private static void Write(global::StageData obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Fields 1 to 3 are optional strings, each written only when non-null.
        string val = obj.id;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        string val2 = obj.name;
        if (val2 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val2, dest);
        }

        string val3 = obj.description;
        if (val3 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val3, dest);
        }

        // WriteInt32 uses a varint. A value such as 5 takes one byte, while a negative
        // energyConsumption is sign-extended and takes ten bytes on the wire.
        int num = obj.energyConsumption;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }

        // latitude and longitude are separate Fixed32 fields, 5 and 6, and each is dropped on its
        // own when exactly 0.
        float num2 = obj.latitude;
        if (num2 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num2, dest);
        }

        float num3 = obj.longitude;
        if (num3 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num3, dest);
        }

        // opponentTower, an int at field 7, and opponentTowerType, a string at field 14, are
        // distinct fields. Only their numbers and wire types keep them apart.
        int num4 = obj.opponentTower;
        if (num4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        }

        // towerDistance is a float at field 8, written as four fixed bytes.
        float num5 = obj.towerDistance;
        if (num5 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num5, dest);
        }

        // expAward, field 9, is a zero-skipped varint.
        int num6 = obj.expAward;
        if (num6 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num6, dest);
        }

        // Fields 10 and 11, aiDataID and locationName, are optional strings.
        string val4 = obj.aiDataID;
        if (val4 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val4, dest);
        }

        string val5 = obj.locationName;
        if (val5 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val5, dest);
        }

        // idealPlaytime, field 12, is a Fixed32 float.
        float num7 = obj.idealPlaytime;
        if (num7 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num7, dest);
        }

        // goalPoints, field 13, is a varint written only when non-zero.
        int num8 = obj.goalPoints;
        if (num8 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num8, dest);
        }

        string val6 = obj.opponentTowerType;
        if (val6 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val6, dest);
        }

        // Field 15 is the only repeated field of a stage, and null names in it are dropped.
        string[] array;
        if ((array = obj.characterUnlocked) != null)
        {
            foreach (string val7 in array)
            {
                if (val7 != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val7, dest);
                }
            }
        }

        // Fields 16 and 17 are two independent strings; either can be absent without affecting the
        // other.
        string val8 = obj.gatchaId;
        if (val8 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val8, dest);
        }

        string val9 = obj.gatchaIdPremium;
        if (val9 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val9, dest);
        }
    }

    /// <summary>
    /// Fills the StageData passed in. Each of fields 1 to 17 assigns one member, field 15 appends
    /// strings, and any other number is skipped. A scalar field that appears twice keeps its later
    /// value.
    /// </summary>
    private static global::StageData Read(global::StageData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // The chain of 17 tests picks out the field. For num = 8, tests 1 to 7 pass, test 8
            // fails, and the towerDistance assignment after that block runs.
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    if (num != 7)
                                    {
                                        if (num != 8)
                                        {
                                            if (num != 9)
                                            {
                                                if (num != 10)
                                                {
                                                    if (num != 11)
                                                    {
                                                        if (num != 12)
                                                        {
                                                            if (num != 13)
                                                            {
                                                                if (num != 14)
                                                                {
                                                                    if (num != 15)
                                                                    {
                                                                        if (num != 16)
                                                                        {
                                                                            if (num != 17)
                                                                            {
                                                                                // Numbers above 17 land here and are thrown away.
                                                                                source.SkipField();
                                                                                continue;
                                                                            }

                                                                            // Field 17: gatchaIdPremium is assigned directly,
                                                                            // with no merging.
                                                                            obj.gatchaIdPremium = source.ReadString();
                                                                            continue;
                                                                        }

                                                                        obj.gatchaId = source.ReadString();
                                                                        continue;
                                                                    }

                                                                    // characterUnlocked grows run by run, so an existing
                                                                    // 4-entry array plus a run of 1 becomes 5 entries.
                                                                    string[] characterUnlocked = obj.characterUnlocked;
                                                                    global::System.Collections.Generic.List<string> list15 = new global::System.Collections.Generic.List<string>();
                                                                    // This stays 15 while consecutive character names
                                                                    // are read; a header with any other number ends the
                                                                    // run.
                                                                    int fieldNumber15 = source.FieldNumber;
                                                                    do
                                                                    {
                                                                        list15.Add(source.ReadString());
                                                                    } while (source.TryReadFieldHeader(fieldNumber15));
                                                                    int oldLength15;
                                                                    if (characterUnlocked == null)
                                                                    {
                                                                        oldLength15 = 0;
                                                                    }
                                                                    else
                                                                    {
                                                                        oldLength15 = characterUnlocked.Length;
                                                                    }

                                                                    // The size combines the kept names and the new run;
                                                                    // a null old array counts as 0, so the result holds
                                                                    // only the new names.
                                                                    string[] array16 = new string[oldLength15 + list15.Count];
                                                                    if (oldLength15 != 0)
                                                                    {
                                                                        characterUnlocked.CopyTo(array16, 0);
                                                                    }

                                                                    list15.CopyTo(array16, oldLength15);
                                                                    obj.characterUnlocked = array16;
                                                                    continue;
                                                                }

                                                                // Field 14 is read as a string, the type the writer
                                                                // uses for opponentTowerType.
                                                                obj.opponentTowerType = source.ReadString();
                                                                continue;
                                                            }

                                                            // goalPoints is read as int32, matching the Variant
                                                            // header written for field 13.
                                                            obj.goalPoints = source.ReadInt32();
                                                            continue;
                                                        }

                                                        // idealPlaytime is read with ReadSingle, matching
                                                        // the Fixed32 write for field 12.
                                                        obj.idealPlaytime = source.ReadSingle();
                                                        continue;
                                                    }

                                                    obj.locationName = source.ReadString();
                                                    continue;
                                                }

                                                obj.aiDataID = source.ReadString();
                                                continue;
                                            }

                                            // Field 9, expAward, is an int32 varint.
                                            obj.expAward = source.ReadInt32();
                                            continue;
                                        }

                                        // Field 8, towerDistance, is a four-byte float.
                                        obj.towerDistance = source.ReadSingle();
                                        continue;
                                    }

                                    // Field 7, opponentTower, is an int32 varint.
                                    obj.opponentTower = source.ReadInt32();
                                    continue;
                                }

                                // Fields 6 and 5, longitude and latitude, are both floats read
                                // with ReadSingle.
                                obj.longitude = source.ReadSingle();
                                continue;
                            }

                            obj.latitude = source.ReadSingle();
                            continue;
                        }

                        // Field 4, energyConsumption. A negative value arrives as the ten-byte
                        // sign-extended varint and is read back as that same negative int.
                        obj.energyConsumption = source.ReadInt32();
                        continue;
                    }

                    obj.description = source.ReadString();
                    continue;
                }

                obj.name = source.ReadString();
                continue;
            }

            // Field 1, id, is handled last in the chain, after every other test fails.
            obj.id = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes a PlayerData as 24 fields: scalars as varints or Fixed32, itemsID as repeated
    /// strings, and stageProgress, characterUpgrade, characterInventory and otherValues as repeated
    /// sub-messages. obj must be non-null, because GetType is read first.
    /// </summary>
    private static void Write(global::PlayerData obj, global::ProtoBuf.ProtoWriter dest)
    {
        // This is the same exact-type check as for GameDatabase: an instance of a subclass throws
        // before any of its members are written.
        if (obj.GetType() != typeof(PlayerData))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::PlayerData), obj.GetType());
        }

        string val = obj.id;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        string val2 = obj.name;
        if (val2 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val2, dest);
        }

        // energy, experience and cash are zero-skipped varints. A player with 0 cash writes no
        // field 5, and reading keeps whatever cash the target already had.
        int num = obj.energy;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }

        int num2 = obj.experience;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        int num3 = obj.cash;
        if (num3 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }

        // Field 6, itemsID, is written as one string per entry, with null entries dropped.
        string[] itemsID = obj.itemsID;
        if (itemsID != null)
        {
            foreach (string val3 in itemsID)
            {
                if (val3 != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val3, dest);
                }
            }
        }

        // One token variable serves all four sub-message arrays below, and each pair of
        // StartSubItem and EndSubItem closes before the next opens.
        global::ProtoBuf.SubItemToken token;
        global::StageProgress[] stageProgress;
        if ((stageProgress = obj.stageProgress) != null)
        {
            // Field 7: stageProgress elements are written without null checks, each as its own
            // sub-message.
            foreach (global::StageProgress obj3 in stageProgress)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj3, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Fields 8 and 9, towerLevel and walletCapacity, are zero-skipped varints.
        int num4 = obj.towerLevel;
        if (num4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        }

        int num5 = obj.walletCapacity;
        if (num5 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num5, dest);
        }

        // generationRateLevel is the only float among the PlayerData level fields, so it uses
        // Fixed32 and WriteSingle while its neighbours use Variant.
        float num6 = obj.generationRateLevel;
        if (num6 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num6, dest);
        }

        // totalLogin, field 11, is an int varint.
        int num7 = obj.totalLogin;
        if (num7 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num7, dest);
        }

        // lastLoginDate is held and written as a string, so whatever text is stored there goes out
        // unchanged.
        string val4 = obj.lastLoginDate;
        if (val4 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val4, dest);
        }

        // Field 13: characterUpgrade, one CharacterUpgradeData sub-message per element.
        global::CharacterUpgradeData[] characterUpgrade;
        if ((characterUpgrade = obj.characterUpgrade) != null)
        {
            foreach (global::CharacterUpgradeData obj4 in characterUpgrade)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj4, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Fields 14 to 20 are seven integer levels, all written in the same zero-skipping varint
        // form.
        int num8 = obj.defenseLevel;
        if (num8 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num8, dest);
        }

        int num9 = obj.attackDmgLevel;
        if (num9 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num9, dest);
        }

        int num10 = obj.attackRangeLevel;
        if (num10 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num10, dest);
        }

        int num11 = obj.unitEfficiencyLevel;
        if (num11 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num11, dest);
        }

        int num12 = obj.accountingLevel;
        if (num12 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num12, dest);
        }

        int num13 = obj.studyingLevel;
        if (num13 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num13, dest);
        }

        int num14 = obj.energyLevel;
        if (num14 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num14, dest);
        }

        // Field 21: characterInventory, one CharacterItemData sub-message per element.
        global::CharacterItemData[] characterInventory;
        if ((characterInventory = obj.characterInventory) != null)
        {
            foreach (global::CharacterItemData obj5 in characterInventory)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj5, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // Fields 22 and 23, lastUnlockedStage and attackSpeedLevel, are written after the
        // inventory array, which the reader handles in any order.
        int num15 = obj.lastUnlockedStage;
        if (num15 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num15, dest);
        }

        int num16 = obj.attackSpeedLevel;
        if (num16 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num16, dest);
        }

        // Field 24: otherValues holds ValueData sub-messages, the same element type as
        // ItemData.values.
        global::ValueData[] otherValues;
        if ((otherValues = obj.otherValues) != null)
        {
            foreach (global::ValueData obj6 in otherValues)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj6, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }

    /// <summary>
    /// Reads a PlayerData. When obj is null, it creates one on the first field, or at the end if no
    /// field came, so a null start never yields null. When Read(GameDatabase) passes an existing
    /// player for field 3, scalars are overwritten only if present and the four arrays are
    /// extended.
    /// </summary>
    private static global::PlayerData Read(global::PlayerData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // There are 24 nested tests. For num = 21, the first twenty pass, the twenty-first
            // fails, and the characterInventory run is read.
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    if (num != 7)
                                    {
                                        if (num != 8)
                                        {
                                            if (num != 9)
                                            {
                                                if (num != 10)
                                                {
                                                    if (num != 11)
                                                    {
                                                        if (num != 12)
                                                        {
                                                            if (num != 13)
                                                            {
                                                                if (num != 14)
                                                                {
                                                                    if (num != 15)
                                                                    {
                                                                        if (num != 16)
                                                                        {
                                                                            if (num != 17)
                                                                            {
                                                                                if (num != 18)
                                                                                {
                                                                                    if (num != 19)
                                                                                    {
                                                                                        if (num != 20)
                                                                                        {
                                                                                            if (num != 21)
                                                                                            {
                                                                                                if (num != 22)
                                                                                                {
                                                                                                    if (num != 23)
                                                                                                    {
                                                                                                        if (num != 24)
                                                                                                        {
                                                                                                            // Creating the object before skipping means a
                                                                                                            // message made only of unknown fields still produces
                                                                                                            // a PlayerData.
                                                                                                            if (obj == null)
                                                                                                            {
                                                                                                                obj = new global::PlayerData();
                                                                                                            }

                                                                                                            source.SkipField();
                                                                                                            continue;
                                                                                                        }

                                                                                                        if (obj == null)
                                                                                                        {
                                                                                                            obj = new global::PlayerData();
                                                                                                        }

                                                                                                        // otherValues, field 24, is the highest number
                                                                                                        // handled, and its run is appended after any
                                                                                                        // existing entries.
                                                                                                        global::ValueData[] otherValues = obj.otherValues;
                                                                                                        global::System.Collections.Generic.List<global::ValueData> otherValuesList = new global::System.Collections.Generic.List<global::ValueData>();
                                                                                                        int otherValuesNumber = source.FieldNumber;
                                                                                                        do
                                                                                                        {
                                                                                                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                                                                            // Each ValueData starts from its default, so its
                                                                                                            // three value slots stay zero or null unless their
                                                                                                            // fields appear.
                                                                                                            otherValuesList.Add(Read(default(global::ValueData), source));
                                                                                                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                                                                        } while (source.TryReadFieldHeader(otherValuesNumber));
                                                                                                        global::ValueData[] otherValuesOld = otherValues;
                                                                                                        int otherValuesSize;
                                                                                                        if (otherValuesOld == null)
                                                                                                        {
                                                                                                            otherValuesSize = 0;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            otherValuesSize = otherValuesOld.Length;
                                                                                                        }

                                                                                                        // Worked example: 2 existing values plus a run of 1
                                                                                                        // gives a 3-slot array, with the new value at index
                                                                                                        // 2.
                                                                                                        global::ValueData[] otherValuesNew = new global::ValueData[otherValuesSize + otherValuesList.Count];
                                                                                                        if (otherValuesSize != 0)
                                                                                                        {
                                                                                                            otherValues.CopyTo(otherValuesNew, 0);
                                                                                                        }

                                                                                                        otherValuesList.CopyTo(otherValuesNew, otherValuesSize);
                                                                                                        obj.otherValues = otherValuesNew;
                                                                                                        continue;
                                                                                                    }

                                                                                                    if (obj == null)
                                                                                                    {
                                                                                                        obj = new global::PlayerData();
                                                                                                    }

                                                                                                    // Field 23, attackSpeedLevel, is an int32 varint.
                                                                                                    obj.attackSpeedLevel = source.ReadInt32();
                                                                                                    continue;
                                                                                                }

                                                                                                if (obj == null)
                                                                                                {
                                                                                                    obj = new global::PlayerData();
                                                                                                }

                                                                                                // Field 22, lastUnlockedStage, is overwritten if
                                                                                                // repeated.
                                                                                                obj.lastUnlockedStage = source.ReadInt32();
                                                                                                continue;
                                                                                            }

                                                                                            if (obj == null)
                                                                                            {
                                                                                                obj = new global::PlayerData();
                                                                                            }

                                                                                            // The characterInventory run: each CharacterItemData
                                                                                            // starts from its default and is stored through the
                                                                                            // return value.
                                                                                            global::CharacterItemData[] characterInventory = obj.characterInventory;
                                                                                            global::System.Collections.Generic.List<global::CharacterItemData> inventoryList = new global::System.Collections.Generic.List<global::CharacterItemData>();
                                                                                            int inventoryNumber = source.FieldNumber;
                                                                                            do
                                                                                            {
                                                                                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                                                                inventoryList.Add(Read(default(global::CharacterItemData), source));
                                                                                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                                                            } while (source.TryReadFieldHeader(inventoryNumber));
                                                                                            global::CharacterItemData[] inventoryOld = characterInventory;
                                                                                            int inventorySize;
                                                                                            if (inventoryOld == null)
                                                                                            {
                                                                                                inventorySize = 0;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                inventorySize = inventoryOld.Length;
                                                                                            }

                                                                                            global::CharacterItemData[] inventoryNew = new global::CharacterItemData[inventorySize + inventoryList.Count];
                                                                                            if (inventorySize != 0)
                                                                                            {
                                                                                                characterInventory.CopyTo(inventoryNew, 0);
                                                                                            }

                                                                                            inventoryList.CopyTo(inventoryNew, inventorySize);
                                                                                            obj.characterInventory = inventoryNew;
                                                                                            continue;
                                                                                        }

                                                                                        if (obj == null)
                                                                                        {
                                                                                            obj = new global::PlayerData();
                                                                                        }

                                                                                        // Fields 20, 19, 18, 17, 16, 15 and 14 are the seven
                                                                                        // level ints, each read with ReadInt32 to match its
                                                                                        // Variant write.
                                                                                        obj.energyLevel = source.ReadInt32();
                                                                                        continue;
                                                                                    }

                                                                                    if (obj == null)
                                                                                    {
                                                                                        obj = new global::PlayerData();
                                                                                    }

                                                                                    obj.studyingLevel = source.ReadInt32();
                                                                                    continue;
                                                                                }

                                                                                if (obj == null)
                                                                                {
                                                                                    obj = new global::PlayerData();
                                                                                }

                                                                                obj.accountingLevel = source.ReadInt32();
                                                                                continue;
                                                                            }

                                                                            if (obj == null)
                                                                            {
                                                                                obj = new global::PlayerData();
                                                                            }

                                                                            obj.unitEfficiencyLevel = source.ReadInt32();
                                                                            continue;
                                                                        }

                                                                        if (obj == null)
                                                                        {
                                                                            obj = new global::PlayerData();
                                                                        }

                                                                        obj.attackRangeLevel = source.ReadInt32();
                                                                        continue;
                                                                    }

                                                                    if (obj == null)
                                                                    {
                                                                        obj = new global::PlayerData();
                                                                    }

                                                                    obj.attackDmgLevel = source.ReadInt32();
                                                                    continue;
                                                                }

                                                                if (obj == null)
                                                                {
                                                                    obj = new global::PlayerData();
                                                                }

                                                                obj.defenseLevel = source.ReadInt32();
                                                                continue;
                                                            }

                                                            if (obj == null)
                                                            {
                                                                obj = new global::PlayerData();
                                                            }

                                                            // Field 13: characterUpgrade entries are appended,
                                                            // run by run, after any already present.
                                                            global::CharacterUpgradeData[] characterUpgrade = obj.characterUpgrade;
                                                            global::System.Collections.Generic.List<global::CharacterUpgradeData> characterUpgradeList = new global::System.Collections.Generic.List<global::CharacterUpgradeData>();
                                                            int characterUpgradeNumber = source.FieldNumber;
                                                            do
                                                            {
                                                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                                characterUpgradeList.Add(Read(default(global::CharacterUpgradeData), source));
                                                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                            } while (source.TryReadFieldHeader(characterUpgradeNumber));
                                                            global::CharacterUpgradeData[] characterUpgradeOld = characterUpgrade;
                                                            int characterUpgradeSize;
                                                            if (characterUpgradeOld == null)
                                                            {
                                                                characterUpgradeSize = 0;
                                                            }
                                                            else
                                                            {
                                                                characterUpgradeSize = characterUpgradeOld.Length;
                                                            }

                                                            global::CharacterUpgradeData[] characterUpgradeNew = new global::CharacterUpgradeData[characterUpgradeSize + characterUpgradeList.Count];
                                                            if (characterUpgradeSize != 0)
                                                            {
                                                                characterUpgrade.CopyTo(characterUpgradeNew, 0);
                                                            }

                                                            characterUpgradeList.CopyTo(characterUpgradeNew, characterUpgradeSize);
                                                            obj.characterUpgrade = characterUpgradeNew;
                                                            continue;
                                                        }

                                                        if (obj == null)
                                                        {
                                                            obj = new global::PlayerData();
                                                        }

                                                        // Field 12 is read as a string, matching the type
                                                        // lastLoginDate is written as.
                                                        obj.lastLoginDate = source.ReadString();
                                                        continue;
                                                    }

                                                    if (obj == null)
                                                    {
                                                        obj = new global::PlayerData();
                                                    }

                                                    // Field 11, totalLogin, is an int32 varint.
                                                    obj.totalLogin = source.ReadInt32();
                                                    continue;
                                                }

                                                if (obj == null)
                                                {
                                                    obj = new global::PlayerData();
                                                }

                                                // Field 10 is read with ReadSingle, matching the
                                                // Fixed32 the writer uses for generationRateLevel.
                                                obj.generationRateLevel = source.ReadSingle();
                                                continue;
                                            }

                                            if (obj == null)
                                            {
                                                obj = new global::PlayerData();
                                            }

                                            // Fields 9 and 8, walletCapacity and towerLevel, are
                                            // int32 varints.
                                            obj.walletCapacity = source.ReadInt32();
                                            continue;
                                        }

                                        if (obj == null)
                                        {
                                            obj = new global::PlayerData();
                                        }

                                        obj.towerLevel = source.ReadInt32();
                                        continue;
                                    }

                                    if (obj == null)
                                    {
                                        obj = new global::PlayerData();
                                    }

                                    // Field 7: stageProgress, appended run by run.
                                    global::StageProgress[] stageProgress = obj.stageProgress;
                                    global::System.Collections.Generic.List<global::StageProgress> stageProgressList = new global::System.Collections.Generic.List<global::StageProgress>();
                                    int stageProgressNumber = source.FieldNumber;
                                    do
                                    {
                                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                        stageProgressList.Add(Read(default(global::StageProgress), source));
                                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                    } while (source.TryReadFieldHeader(stageProgressNumber));
                                    global::StageProgress[] stageProgressOld = stageProgress;
                                    int stageProgressSize;
                                    if (stageProgressOld == null)
                                    {
                                        stageProgressSize = 0;
                                    }
                                    else
                                    {
                                        stageProgressSize = stageProgressOld.Length;
                                    }

                                    global::StageProgress[] stageProgressNew = new global::StageProgress[stageProgressSize + stageProgressList.Count];
                                    if (stageProgressSize != 0)
                                    {
                                        stageProgress.CopyTo(stageProgressNew, 0);
                                    }

                                    stageProgressList.CopyTo(stageProgressNew, stageProgressSize);
                                    obj.stageProgress = stageProgressNew;
                                    continue;
                                }

                                if (obj == null)
                                {
                                    obj = new global::PlayerData();
                                }

                                // Field 6: itemsID strings, gathered with the same
                                // TryReadFieldHeader loop as the sub-message arrays but without
                                // sub-items.
                                string[] itemsID = obj.itemsID;
                                global::System.Collections.Generic.List<string> itemsIDList = new global::System.Collections.Generic.List<string>();
                                int itemsIDNumber = source.FieldNumber;
                                do
                                {
                                    itemsIDList.Add(source.ReadString());
                                } while (source.TryReadFieldHeader(itemsIDNumber));
                                string[] itemsIDOld = itemsID;
                                int itemsIDSize;
                                if (itemsIDOld == null)
                                {
                                    itemsIDSize = 0;
                                }
                                else
                                {
                                    itemsIDSize = itemsIDOld.Length;
                                }

                                string[] itemsIDNew = new string[itemsIDSize + itemsIDList.Count];
                                if (itemsIDSize != 0)
                                {
                                    itemsID.CopyTo(itemsIDNew, 0);
                                }

                                itemsIDList.CopyTo(itemsIDNew, itemsIDSize);
                                obj.itemsID = itemsIDNew;
                                continue;
                            }

                            if (obj == null)
                            {
                                obj = new global::PlayerData();
                            }

                            // Fields 5, 4 and 3, cash, experience and energy, are int32 varints.
                            obj.cash = source.ReadInt32();
                            continue;
                        }

                        if (obj == null)
                        {
                            obj = new global::PlayerData();
                        }

                        obj.experience = source.ReadInt32();
                        continue;
                    }

                    if (obj == null)
                    {
                        obj = new global::PlayerData();
                    }

                    obj.energy = source.ReadInt32();
                    continue;
                }

                if (obj == null)
                {
                    obj = new global::PlayerData();
                }

                // Field 2, name, is a string.
                obj.name = source.ReadString();
                continue;
            }

            if (obj == null)
            {
                obj = new global::PlayerData();
            }

            obj.id = source.ReadString();
        }

        // A null start with no fields still ends in a new PlayerData.
        if (obj == null)
        {
            obj = new global::PlayerData();
        }

        return obj;
    }

    /// <summary>
    /// Writes a tower's 10 fields: towerHitpoints and buildTime as Fixed32 floats, the coin, cash,
    /// deploy and points counts as varints, three strings, and upgrades as one field-9 sub-message
    /// per TowerUpgradeData. Field 1 here is the hitpoints float, and id is field 3.
    /// </summary>
    private static void Write(global::TowerData obj, global::ProtoBuf.ProtoWriter dest)
    {
        float num = obj.towerHitpoints;
        if (num != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num, dest);
        }

        // avatar and id, fields 2 and 3, are optional strings.
        string val = obj.avatar;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        string val2 = obj.id;
        if (val2 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val2, dest);
        }

        string val3 = obj.description;
        if (val3 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val3, dest);
        }

        // requiredCoins and requiredCash, fields 5 and 6, are zero-skipped varints.
        int num2 = obj.requiredCoins;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        int num3 = obj.requiredCash;
        if (num3 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }

        // deployLimit is field 7 here but field 2 in TowerUpgradeData, so the two types cannot
        // share a reader.
        int num4 = obj.deployLimit;
        if (num4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        }

        // buildTime, field 8, is a Fixed32 float.
        float num5 = obj.buildTime;
        if (num5 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num5, dest);
        }

        // Field 9: each TowerUpgradeData is written without a null check, with a null instance
        // passed to StartSubItem.
        global::TowerUpgradeData[] upgrades;
        if ((upgrades = obj.upgrades) != null)
        {
            foreach (global::TowerUpgradeData obj2 in upgrades)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // points, field 10, is written after the upgrades, and the reader accepts it in any
        // position.
        int num6 = obj.points;
        if (num6 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num6, dest);
        }
    }

    /// <summary>
    /// Fills the TowerData passed in from fields 1 to 10, appending field-9 runs to upgrades and
    /// skipping other numbers. No new TowerData is allocated, so the caller keeps the return value.
    /// </summary>
    private static global::TowerData Read(global::TowerData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // For num = 9, tests 1 to 8 pass, test 9 fails, and the upgrades run that follows that
            // block is read.
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    if (num != 7)
                                    {
                                        if (num != 8)
                                        {
                                            if (num != 9)
                                            {
                                                if (num != 10)
                                                {
                                                    // Numbers above 10 are thrown away here.
                                                    source.SkipField();
                                                    continue;
                                                }

                                                obj.points = source.ReadInt32();
                                                continue;
                                            }

                                            global::TowerUpgradeData[] upgrades = obj.upgrades;
                                            global::System.Collections.Generic.List<global::TowerUpgradeData> list10 = new global::System.Collections.Generic.List<global::TowerUpgradeData>();
                                            // Worked trace: headers 9, 9, 10, 9 produce a run of
                                            // two upgrades, then points, then a run of one that
                                            // grows upgrades to three.
                                            int fieldNumber10 = source.FieldNumber;
                                            do
                                            {
                                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                // Each upgrade starts from default(TowerUpgradeData)
                                                // inside its own sub-item limit.
                                                list10.Add(Read(default(global::TowerUpgradeData), source));
                                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                            } while (source.TryReadFieldHeader(fieldNumber10));
                                            int oldLength10;
                                            if (upgrades == null)
                                            {
                                                oldLength10 = 0;
                                            }
                                            else
                                            {
                                                oldLength10 = upgrades.Length;
                                            }

                                            global::TowerUpgradeData[] array11 = new global::TowerUpgradeData[oldLength10 + list10.Count];
                                            if (oldLength10 != 0)
                                            {
                                                upgrades.CopyTo(array11, 0);
                                            }

                                            list10.CopyTo(array11, oldLength10);
                                            obj.upgrades = array11;
                                            continue;
                                        }

                                        // Field 8, buildTime, is read as a four-byte float.
                                        obj.buildTime = source.ReadSingle();
                                        continue;
                                    }

                                    // Fields 7, 6 and 5 are the deploy, cash and coin counts, each
                                    // an int32 varint.
                                    obj.deployLimit = source.ReadInt32();
                                    continue;
                                }

                                obj.requiredCash = source.ReadInt32();
                                continue;
                            }

                            obj.requiredCoins = source.ReadInt32();
                            continue;
                        }

                        obj.description = source.ReadString();
                        continue;
                    }

                    obj.id = source.ReadString();
                    continue;
                }

                obj.avatar = source.ReadString();
                continue;
            }

            // Field 1: towerHitpoints, read with ReadSingle to match its Fixed32 write.
            obj.towerHitpoints = source.ReadSingle();
        }

        return obj;
    }

    /// <summary>
    /// Writes one upgrade step as three optional fields: expRequired and cashRequired as varints,
    /// and value as a Fixed32 float. An UpgradeData whose three members are all zero produces an
    /// empty sub-message. It still counts as one array element when read back, because the parent
    /// writes its header and a zero length.
    /// </summary>
    private static void Write(global::UpgradeData obj, global::ProtoBuf.ProtoWriter dest)
    {
        int num = obj.expRequired;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }

        int num2 = obj.cashRequired;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        float num3 = obj.value;
        // A negative value is written, since only exactly zero, or negative zero, is skipped.
        if (num3 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num3, dest);
        }
    }

    /// <summary>
    /// Reads fields 1 to 3 into the value passed in and skips unknown numbers. A zero-length
    /// sub-message returns the starting value unchanged.
    /// </summary>
    private static global::UpgradeData Read(global::UpgradeData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        source.SkipField();
                        continue;
                    }

                    // Field 3 is the float value; the two int fields are handled below it in the
                    // chain.
                    obj.value = source.ReadSingle();
                    continue;
                }

                obj.cashRequired = source.ReadInt32();
                continue;
            }

            // Field 1, expRequired, is read last in the chain.
            obj.expRequired = source.ReadInt32();
        }

        return obj;
    }

    /// <summary>
    /// Writes a wallet level as five optional fields: maxCash, cashAmount, upgradeCostExp and
    /// upgradeCostFood as varints, and generationTime as a Fixed32 float at field 2.
    /// </summary>
    private static void Write(global::WalletLevel obj, global::ProtoBuf.ProtoWriter dest)
    {
        int num = obj.maxCash;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }

        // generationTime sits between two int fields in the numbering; it is the only float and so
        // the only Fixed32 header here.
        float num2 = obj.generationTime;
        if (num2 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num2, dest);
        }

        int num3 = obj.cashAmount;
        if (num3 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }

        int num4 = obj.upgradeCostExp;
        if (num4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        }

        // upgradeCostFood, field 5, is the highest number this type writes.
        int num5 = obj.upgradeCostFood;
        if (num5 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num5, dest);
        }
    }

    /// <summary>
    /// Fills the WalletLevel passed in from fields 1 to 5, skipping other numbers; the caller
    /// stores the returned value.
    /// </summary>
    private static global::WalletLevel Read(global::WalletLevel obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                // Numbers above 5 are discarded.
                                source.SkipField();
                                continue;
                            }

                            obj.upgradeCostFood = source.ReadInt32();
                            continue;
                        }

                        obj.upgradeCostExp = source.ReadInt32();
                        continue;
                    }

                    obj.cashAmount = source.ReadInt32();
                    continue;
                }

                // Field 2 is read as a float, matching the Fixed32 write of generationTime.
                obj.generationTime = source.ReadSingle();
                continue;
            }

            obj.maxCash = source.ReadInt32();
        }

        return obj;
    }

    /// <summary>
    /// Writes an item as id, name and description strings (fields 1 to 3) and its values as one
    /// field-4 sub-message per ValueData. Only exact ItemData instances are accepted, and obj must
    /// be non-null because GetType is called on it first.
    /// </summary>
    private static void Write(global::ItemData obj, global::ProtoBuf.ProtoWriter dest)
    {
        // A subclass of ItemData throws here instead of having only its base members written.
        if (obj.GetType() != typeof(ItemData))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ItemData), obj.GetType());
        }

        string val = obj.id;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        string val2 = obj.name;
        if (val2 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val2, dest);
        }

        string val3 = obj.description;
        if (val3 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val3, dest);
        }

        global::ValueData[] values;
        // Field 4: the ValueData elements are not null-checked, and a null instance is passed to
        // StartSubItem.
        if ((values = obj.values) != null)
        {
            foreach (global::ValueData obj2 in values)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }

    /// <summary>
    /// Reads an ItemData, creating it when obj is null. This is how Read(GameDatabase) gets a fresh
    /// object per element from its null start. Fields 1 to 3 set strings, field 4 appends ValueData
    /// runs, and other numbers are skipped.
    /// </summary>
    private static global::ItemData Read(global::ItemData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            // Unknown fields also force the item to exist, so the result is never
                            // null for a message with any content.
                            if (obj == null)
                            {
                                obj = new global::ItemData();
                            }

                            source.SkipField();
                            continue;
                        }

                        if (obj == null)
                        {
                            obj = new global::ItemData();
                        }

                        // values is captured first so a new run lands after the existing entries.
                        global::ValueData[] values = obj.values;
                        global::System.Collections.Generic.List<global::ValueData> list5 = new global::System.Collections.Generic.List<global::ValueData>();
                        int fieldNumber5 = source.FieldNumber;
                        do
                        {
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each ValueData starts from its default inside its own sub-item.
                            list5.Add(Read(default(global::ValueData), source));
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } while (source.TryReadFieldHeader(fieldNumber5));
                        int oldLength5;
                        if (values == null)
                        {
                            oldLength5 = 0;
                        }
                        else
                        {
                            oldLength5 = values.Length;
                        }

                        // Worked example: no existing values and a run of 3 gives a 3-slot array,
                        // with the copy of old entries skipped.
                        global::ValueData[] array6 = new global::ValueData[oldLength5 + list5.Count];
                        if (oldLength5 != 0)
                        {
                            values.CopyTo(array6, 0);
                        }

                        list5.CopyTo(array6, oldLength5);
                        obj.values = array6;
                        continue;
                    }

                    if (obj == null)
                    {
                        obj = new global::ItemData();
                    }

                    // Fields 3 and 2, description and name, are plain strings.
                    obj.description = source.ReadString();
                    continue;
                }

                if (obj == null)
                {
                    obj = new global::ItemData();
                }

                obj.name = source.ReadString();
                continue;
            }

            if (obj == null)
            {
                obj = new global::ItemData();
            }

            obj.id = source.ReadString();
        }

        // An empty sub-message with a null start still returns a new ItemData, so the items array
        // never gains a null from reading.
        if (obj == null)
        {
            obj = new global::ItemData();
        }

        return obj;
    }

    /// <summary>
    /// Writes an AI profile as id and description strings plus four AISpawnData arrays at fields 3
    /// to 6: preparationAI, earlyAI, midAI and criticalAI. The four arrays share an element type,
    /// so only their field numbers keep them apart on the wire.
    /// </summary>
    private static void Write(global::AIData obj, global::ProtoBuf.ProtoWriter dest)
    {
        string val = obj.id;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        string val2 = obj.description;
        if (val2 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val2, dest);
        }

        // A single token is reused across the four arrays, and each sub-item closes before the
        // next opens.
        global::ProtoBuf.SubItemToken token;
        global::AISpawnData[] preparationAI;
        if ((preparationAI = obj.preparationAI) != null)
        {
            // Field 3: preparationAI elements are written in array order with no null checks.
            foreach (global::AISpawnData obj2 in preparationAI)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        global::AISpawnData[] earlyAI;
        if ((earlyAI = obj.earlyAI) != null)
        {
            // Field 4: earlyAI.
            foreach (global::AISpawnData obj3 in earlyAI)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj3, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        global::AISpawnData[] midAI;
        if ((midAI = obj.midAI) != null)
        {
            // Field 5: midAI.
            foreach (global::AISpawnData obj4 in midAI)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj4, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        global::AISpawnData[] criticalAI;
        if ((criticalAI = obj.criticalAI) != null)
        {
            // Field 6: criticalAI, the last field of this type.
            foreach (global::AISpawnData obj5 in criticalAI)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj5, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }

    /// <summary>
    /// Fills the AIData passed in. Fields 3 to 6 each append to their own AISpawnData array through
    /// the same run-and-grow steps, and fields 1 and 2 overwrite the strings.
    /// </summary>
    private static global::AIData Read(global::AIData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // For num = 5, tests 1 to 4 pass, test 5 fails, and the midAI run is read.
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    // Numbers above 6 are skipped.
                                    source.SkipField();
                                    continue;
                                }

                                // Field 6: criticalAI. A run of 2 into an existing 1 leaves 3
                                // entries.
                                global::AISpawnData[] criticalAI = obj.criticalAI;
                                global::System.Collections.Generic.List<global::AISpawnData> list6 = new global::System.Collections.Generic.List<global::AISpawnData>();
                                int fieldNumber6 = source.FieldNumber;
                                do
                                {
                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                    list6.Add(Read(default(global::AISpawnData), source));
                                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                } while (source.TryReadFieldHeader(fieldNumber6));
                                int oldLength6;
                                if (criticalAI == null)
                                {
                                    oldLength6 = 0;
                                }
                                else
                                {
                                    oldLength6 = criticalAI.Length;
                                }

                                global::AISpawnData[] array7 = new global::AISpawnData[oldLength6 + list6.Count];
                                if (oldLength6 != 0)
                                {
                                    criticalAI.CopyTo(array7, 0);
                                }

                                list6.CopyTo(array7, oldLength6);
                                obj.criticalAI = array7;
                                continue;
                            }

                            // Field 5: midAI grows independently of the other three arrays.
                            global::AISpawnData[] midAI = obj.midAI;
                            global::System.Collections.Generic.List<global::AISpawnData> list5 = new global::System.Collections.Generic.List<global::AISpawnData>();
                            int fieldNumber5 = source.FieldNumber;
                            do
                            {
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                list5.Add(Read(default(global::AISpawnData), source));
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            } while (source.TryReadFieldHeader(fieldNumber5));
                            int oldLength5;
                            if (midAI == null)
                            {
                                oldLength5 = 0;
                            }
                            else
                            {
                                oldLength5 = midAI.Length;
                            }

                            global::AISpawnData[] array8 = new global::AISpawnData[oldLength5 + list5.Count];
                            if (oldLength5 != 0)
                            {
                                midAI.CopyTo(array8, 0);
                            }

                            list5.CopyTo(array8, oldLength5);
                            obj.midAI = array8;
                            continue;
                        }

                        // Field 4: earlyAI.
                        global::AISpawnData[] earlyAI = obj.earlyAI;
                        global::System.Collections.Generic.List<global::AISpawnData> list4 = new global::System.Collections.Generic.List<global::AISpawnData>();
                        int fieldNumber4 = source.FieldNumber;
                        do
                        {
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            list4.Add(Read(default(global::AISpawnData), source));
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        } while (source.TryReadFieldHeader(fieldNumber4));
                        int oldLength4;
                        if (earlyAI == null)
                        {
                            oldLength4 = 0;
                        }
                        else
                        {
                            oldLength4 = earlyAI.Length;
                        }

                        global::AISpawnData[] array9 = new global::AISpawnData[oldLength4 + list4.Count];
                        if (oldLength4 != 0)
                        {
                            earlyAI.CopyTo(array9, 0);
                        }

                        list4.CopyTo(array9, oldLength4);
                        obj.earlyAI = array9;
                        continue;
                    }

                    // Field 3: preparationAI, the lowest-numbered array field.
                    global::AISpawnData[] preparationAI = obj.preparationAI;
                    global::System.Collections.Generic.List<global::AISpawnData> list3 = new global::System.Collections.Generic.List<global::AISpawnData>();
                    int fieldNumber3 = source.FieldNumber;
                    do
                    {
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each spawn entry begins at default(AISpawnData), so missing rates and
                        // counts stay zero.
                        list3.Add(Read(default(global::AISpawnData), source));
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    } while (source.TryReadFieldHeader(fieldNumber3));
                    int oldLength3;
                    if (preparationAI == null)
                    {
                        oldLength3 = 0;
                    }
                    else
                    {
                        oldLength3 = preparationAI.Length;
                    }

                    global::AISpawnData[] array10 = new global::AISpawnData[oldLength3 + list3.Count];
                    if (oldLength3 != 0)
                    {
                        preparationAI.CopyTo(array10, 0);
                    }

                    list3.CopyTo(array10, oldLength3);
                    obj.preparationAI = array10;
                    continue;
                }

                // Field 2 is the description string, and field 1 below is the id.
                obj.description = source.ReadString();
                continue;
            }

            obj.id = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes a stamp as its itemIDs only, one field-1 string per non-null entry. A null or empty
    /// itemIDs array produces an empty message, which the parent still records as one element.
    /// </summary>
    private static void Write(global::StampData obj, global::ProtoBuf.ProtoWriter dest)
    {
        string[] itemIDs = obj.itemIDs;
        if (itemIDs != null)
        {
            foreach (string val in itemIDs)
            {
                if (val != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.ProtoWriter.WriteString(val, dest);
                }
            }
        }
    }

    /// <summary>
    /// Every field-1 run appends strings to itemIDs. The type has no other fields, so any header
    /// other than 1 is skipped.
    /// </summary>
    private static global::StampData Read(global::StampData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                // With a single known field, the skip branch is the whole routing.
                source.SkipField();
                continue;
            }

            string[] itemIDs = obj.itemIDs;
            global::System.Collections.Generic.List<string> list = new global::System.Collections.Generic.List<string>();
            // The run continues while headers stay at 1. Since that is the only field, a
            // well-formed stamp is normally read as one run.
            int fieldNumber = source.FieldNumber;
            do
            {
                list.Add(source.ReadString());
            } while (source.TryReadFieldHeader(fieldNumber));
            int oldLength;
            if (itemIDs == null)
            {
                oldLength = 0;
            }
            else
            {
                oldLength = itemIDs.Length;
            }

            // Worked example: 0 old ids and a run of 4 gives an array of 4; a later run of 1 in
            // the same message gives 5.
            string[] array2 = new string[oldLength + list.Count];
            if (oldLength != 0)
            {
                itemIDs.CopyTo(array2, 0);
            }

            list.CopyTo(array2, oldLength);
            obj.itemIDs = array2;
        }

        return obj;
    }

    /// <summary>
    /// Writes a category as id (field 1) and its units, one field-2 sub-message per GatchaUnitData,
    /// without null checks on the elements.
    /// </summary>
    private static void Write(global::GatchaCategoryData obj, global::ProtoBuf.ProtoWriter dest)
    {
        string val = obj.id;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        global::GatchaUnitData[] units;
        if ((units = obj.units) != null)
        {
            foreach (global::GatchaUnitData obj2 in units)
            {
                // Each unit goes out as its own length-delimited sub-message, in array order.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }

    /// <summary>
    /// Fills the GatchaCategoryData passed in: field 1 sets id, field-2 runs append GatchaUnitData
    /// entries, and anything else is skipped. The caller keeps the return value.
    /// </summary>
    private static global::GatchaCategoryData Read(global::GatchaCategoryData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    source.SkipField();
                    continue;
                }

                global::GatchaUnitData[] units = obj.units;
                global::System.Collections.Generic.List<global::GatchaUnitData> list = new global::System.Collections.Generic.List<global::GatchaUnitData>();
                // The run ends at the first header that is not 2, which the outer loop then
                // routes.
                int fieldNumber = source.FieldNumber;
                do
                {
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    list.Add(Read(default(global::GatchaUnitData), source));
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                } while (source.TryReadFieldHeader(fieldNumber));
                int oldLength;
                if (units == null)
                {
                    oldLength = 0;
                }
                else
                {
                    oldLength = units.Length;
                }

                // Worked example: 3 existing units plus a run of 1 gives 4 slots, with the new
                // unit at index 3.
                global::GatchaUnitData[] array2 = new global::GatchaUnitData[oldLength + list.Count];
                if (oldLength != 0)
                {
                    units.CopyTo(array2, 0);
                }

                list.CopyTo(array2, oldLength);
                obj.units = array2;
                continue;
            }

            // Field 1, id, is overwritten if it appears more than once.
            obj.id = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes a character's 19 fields: three strings, int stats as varints, float stats as Fixed32,
    /// upgrades as repeated field-10 sub-messages, towerSpawner and punchSFX as strings, and
    /// multipleAttacking as a boolean. baseAttack is a float here but an int in CharacterUpgrade,
    /// so the same member name uses different wire types in the two types.
    /// </summary>
    private static void Write(global::CharacterData obj, global::ProtoBuf.ProtoWriter dest)
    {
        string val = obj.id;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        string val2 = obj.name;
        if (val2 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val2, dest);
        }

        string val3 = obj.description;
        if (val3 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val3, dest);
        }

        // baseDeployValue, field 4, is the first int stat; the floats that follow each use
        // Fixed32.
        int num = obj.baseDeployValue;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }

        // Fields 5 to 9 are five float stats, each dropped when exactly zero.
        float num2 = obj.baseAttack;
        if (num2 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num2, dest);
        }

        float num3 = obj.baseHitpoints;
        if (num3 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num3, dest);
        }

        float num4 = obj.baseMoveSpeed;
        if (num4 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num4, dest);
        }

        float num5 = obj.baseAttackSpeed;
        if (num5 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num5, dest);
        }

        float num6 = obj.refreshRate;
        if (num6 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num6, dest);
        }

        global::CharacterUpgrade[] upgrades;
        if ((upgrades = obj.upgrades) != null)
        {
            // Field 10: each CharacterUpgrade is written without a null check, as its own
            // sub-message.
            foreach (global::CharacterUpgrade obj2 in upgrades)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(obj2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }

        // baseAttackRange is field 11, numbered after the upgrades although it is a scalar stat.
        float num7 = obj.baseAttackRange;
        if (num7 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num7, dest);
        }

        // Fields 12 to 14, rank, baseExperience and points, are zero-skipped varints.
        int num8 = obj.rank;
        if (num8 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num8, dest);
        }

        int num9 = obj.baseExperience;
        if (num9 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num9, dest);
        }

        int num10 = obj.points;
        if (num10 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num10, dest);
        }

        // towerSpawner, field 15, is an optional string.
        string val4 = obj.towerSpawner;
        if (val4 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val4, dest);
        }

        // gatherRange, field 16, is a Fixed32 float.
        float num11 = obj.gatherRange;
        if (num11 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num11, dest);
        }

        // A bool is written only when true, as a varint of 1. False is the absent case, and a
        // reader keeps its starting value.
        bool flag = obj.multipleAttacking;
        if (flag)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(flag, dest);
        }

        // punchSFX, field 18, is an optional string.
        string val5 = obj.punchSFX;
        if (val5 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val5, dest);
        }

        // attackDelay, field 19, is the highest field number this type writes.
        float num12 = obj.attackDelay;
        if (num12 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num12, dest);
        }
    }

    /// <summary>
    /// Fills the CharacterData passed in from fields 1 to 19, appending field-10 runs to upgrades.
    /// It is the reader used for every element of CharacterSetData.characters.
    /// </summary>
    private static global::CharacterData Read(global::CharacterData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            // For num = 17, tests 1 to 16 pass, test 17 fails, and multipleAttacking is read.
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    if (num != 7)
                                    {
                                        if (num != 8)
                                        {
                                            if (num != 9)
                                            {
                                                if (num != 10)
                                                {
                                                    if (num != 11)
                                                    {
                                                        if (num != 12)
                                                        {
                                                            if (num != 13)
                                                            {
                                                                if (num != 14)
                                                                {
                                                                    if (num != 15)
                                                                    {
                                                                        if (num != 16)
                                                                        {
                                                                            if (num != 17)
                                                                            {
                                                                                if (num != 18)
                                                                                {
                                                                                    if (num != 19)
                                                                                    {
                                                                                        // Numbers above 19 are discarded.
                                                                                        source.SkipField();
                                                                                        continue;
                                                                                    }

                                                                                    obj.attackDelay = source.ReadSingle();
                                                                                    continue;
                                                                                }

                                                                                obj.punchSFX = source.ReadString();
                                                                                continue;
                                                                            }

                                                                            // Field 17 is read as a boolean, matching the varint
                                                                            // written for multipleAttacking.
                                                                            obj.multipleAttacking = source.ReadBoolean();
                                                                            continue;
                                                                        }

                                                                        // Field 16, gatherRange, is a float.
                                                                        obj.gatherRange = source.ReadSingle();
                                                                        continue;
                                                                    }

                                                                    // Field 15, towerSpawner, is a string.
                                                                    obj.towerSpawner = source.ReadString();
                                                                    continue;
                                                                }

                                                                // Fields 14, 13 and 12, points, baseExperience and
                                                                // rank, are int32 varints.
                                                                obj.points = source.ReadInt32();
                                                                continue;
                                                            }

                                                            obj.baseExperience = source.ReadInt32();
                                                            continue;
                                                        }

                                                        obj.rank = source.ReadInt32();
                                                        continue;
                                                    }

                                                    // Field 11, baseAttackRange, is read as a float.
                                                    obj.baseAttackRange = source.ReadSingle();
                                                    continue;
                                                }

                                                // Field 10: upgrades grows by each run, so 2
                                                // existing plus a run of 2 gives 4.
                                                global::CharacterUpgrade[] upgrades = obj.upgrades;
                                                global::System.Collections.Generic.List<global::CharacterUpgrade> list10 = new global::System.Collections.Generic.List<global::CharacterUpgrade>();
                                                int fieldNumber10 = source.FieldNumber;
                                                do
                                                {
                                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                                    // Each upgrade level starts from
                                                    // default(CharacterUpgrade) inside its own sub-item
                                                    // limit.
                                                    list10.Add(Read(default(global::CharacterUpgrade), source));
                                                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                                } while (source.TryReadFieldHeader(fieldNumber10));
                                                int oldLength10;
                                                if (upgrades == null)
                                                {
                                                    oldLength10 = 0;
                                                }
                                                else
                                                {
                                                    oldLength10 = upgrades.Length;
                                                }

                                                global::CharacterUpgrade[] array11 = new global::CharacterUpgrade[oldLength10 + list10.Count];
                                                if (oldLength10 != 0)
                                                {
                                                    upgrades.CopyTo(array11, 0);
                                                }

                                                list10.CopyTo(array11, oldLength10);
                                                obj.upgrades = array11;
                                                continue;
                                            }

                                            // Fields 9 down to 5 are the five float stats, each
                                            // read with ReadSingle to match Fixed32.
                                            obj.refreshRate = source.ReadSingle();
                                            continue;
                                        }

                                        obj.baseAttackSpeed = source.ReadSingle();
                                        continue;
                                    }

                                    obj.baseMoveSpeed = source.ReadSingle();
                                    continue;
                                }

                                obj.baseHitpoints = source.ReadSingle();
                                continue;
                            }

                            obj.baseAttack = source.ReadSingle();
                            continue;
                        }

                        // Field 4, baseDeployValue, is an int32 varint.
                        obj.baseDeployValue = source.ReadInt32();
                        continue;
                    }

                    obj.description = source.ReadString();
                    continue;
                }

                obj.name = source.ReadString();
                continue;
            }

            obj.id = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes a stage's progress as five optional fields: id string, isUnlocked flag, points and
    /// stars varints, and gameTime as a Fixed32 float.
    /// </summary>
    private static void Write(global::StageProgress obj, global::ProtoBuf.ProtoWriter dest)
    {
        string val = obj.id;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        // isUnlocked is written only when true, so a locked stage simply has no field 2.
        bool flag = obj.isUnlocked;
        if (flag)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(flag, dest);
        }

        int num = obj.points;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }

        // stars, field 4, is written as given, with no range check.
        int num2 = obj.stars;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        float num3 = obj.gameTime;
        if (num3 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num3, dest);
        }
    }

    /// <summary>
    /// Fills the StageProgress passed in from fields 1 to 5, skipping other numbers; the caller
    /// stores the returned value.
    /// </summary>
    private static global::StageProgress Read(global::StageProgress obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                // Numbers above 5 are skipped.
                                source.SkipField();
                                continue;
                            }

                            obj.gameTime = source.ReadSingle();
                            continue;
                        }

                        obj.stars = source.ReadInt32();
                        continue;
                    }

                    obj.points = source.ReadInt32();
                    continue;
                }

                // Field 2 is read as a boolean; an absent field leaves the starting value, false
                // for a default start.
                obj.isUnlocked = source.ReadBoolean();
                continue;
            }

            obj.id = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes a character upgrade record as characterID string, upgradeCount varint and isUnLocked
    /// flag, with the flag written only when true.
    /// </summary>
    private static void Write(global::CharacterUpgradeData obj, global::ProtoBuf.ProtoWriter dest)
    {
        string val = obj.characterID;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        int num = obj.upgradeCount;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }

        bool flag = obj.isUnLocked;
        if (flag)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(flag, dest);
        }
    }

    /// <summary>
    /// Fills the CharacterUpgradeData passed in from fields 1 to 3, skipping anything else.
    /// </summary>
    private static global::CharacterUpgradeData Read(global::CharacterUpgradeData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        source.SkipField();
                        continue;
                    }

                    // Field 3 is read as a boolean, matching the varint written for isUnLocked.
                    obj.isUnLocked = source.ReadBoolean();
                    continue;
                }

                obj.upgradeCount = source.ReadInt32();
                continue;
            }

            obj.characterID = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes an inventory entry as characterType string, exp float, and level and deployButtonID
    /// varints. exp is a float here even though level beside it is an int, so their wire types
    /// differ.
    /// </summary>
    private static void Write(global::CharacterItemData obj, global::ProtoBuf.ProtoWriter dest)
    {
        string val = obj.characterType;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        // exp uses Fixed32, so even a small value such as 1.5 takes four bytes.
        float num = obj.exp;
        if (num != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num, dest);
        }

        int num2 = obj.level;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        // deployButtonID is omitted when 0, and a default reader start makes 0 and absent
        // equivalent.
        int num3 = obj.deployButtonID;
        if (num3 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }
    }

    /// <summary>
    /// Fills the CharacterItemData passed in from fields 1 to 4, skipping other numbers.
    /// </summary>
    private static global::CharacterItemData Read(global::CharacterItemData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            source.SkipField();
                            continue;
                        }

                        obj.deployButtonID = source.ReadInt32();
                        continue;
                    }

                    obj.level = source.ReadInt32();
                    continue;
                }

                // Field 2, exp, is read with ReadSingle.
                obj.exp = source.ReadSingle();
                continue;
            }

            obj.characterType = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes a named value with three independent slots: fltValue as Fixed32, intValue as a varint
    /// and strValue as a string. One ValueData can carry all three at once, and a zero or null slot
    /// is simply left out.
    /// </summary>
    private static void Write(global::ValueData obj, global::ProtoBuf.ProtoWriter dest)
    {
        string val = obj.name;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        string val2 = obj.description;
        if (val2 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val2, dest);
        }

        // fltValue and intValue are tested separately, so a value with fltValue 2.5 and intValue 0
        // writes only field 3.
        float num = obj.fltValue;
        if (num != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num, dest);
        }

        int num2 = obj.intValue;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        string val3 = obj.strValue;
        if (val3 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val3, dest);
        }
    }

    /// <summary>
    /// Fills the ValueData passed in from fields 1 to 5, skipping other numbers; the caller stores
    /// the returned value.
    /// </summary>
    private static global::ValueData Read(global::ValueData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                source.SkipField();
                                continue;
                            }

                            // Field 5, strValue, is assigned directly.
                            obj.strValue = source.ReadString();
                            continue;
                        }

                        obj.intValue = source.ReadInt32();
                        continue;
                    }

                    // Field 3 is read as a float and field 4 below as an int32, matching their
                    // writes.
                    obj.fltValue = source.ReadSingle();
                    continue;
                }

                obj.description = source.ReadString();
                continue;
            }

            obj.name = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes one tower upgrade step: hitpoints and upgradeTime as Fixed32 floats, and deployLimit,
    /// requiredCoins and requiredCash as varints. The numbering differs from TowerData: deployLimit
    /// is 2 here but 7 there, and requiredCoins is 3 here but 5 there.
    /// </summary>
    private static void Write(global::TowerUpgradeData obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Field 1 is the float hitpoints, skipped when exactly zero.
        float num = obj.hitpoints;
        if (num != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num, dest);
        }

        int num2 = obj.deployLimit;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        int num3 = obj.requiredCoins;
        if (num3 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }

        int num4 = obj.requiredCash;
        if (num4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        }

        // upgradeTime, field 5, is the second float.
        float num5 = obj.upgradeTime;
        if (num5 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num5, dest);
        }
    }

    /// <summary>
    /// Fills the TowerUpgradeData passed in from fields 1 to 5, skipping other numbers.
    /// </summary>
    private static global::TowerUpgradeData Read(global::TowerUpgradeData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                source.SkipField();
                                continue;
                            }

                            // Field 5, upgradeTime, is read as a float.
                            obj.upgradeTime = source.ReadSingle();
                            continue;
                        }

                        obj.requiredCash = source.ReadInt32();
                        continue;
                    }

                    obj.requiredCoins = source.ReadInt32();
                    continue;
                }

                obj.deployLimit = source.ReadInt32();
                continue;
            }

            // Field 1, hitpoints, is read last in the chain.
            obj.hitpoints = source.ReadSingle();
        }

        return obj;
    }

    /// <summary>
    /// Writes one spawn rule: characterID string, minSpawn, maxSpawn and spawnLimit varints, and
    /// startRate and endRate Fixed32 floats. Every member is optional on the wire.
    /// </summary>
    private static void Write(global::AISpawnData obj, global::ProtoBuf.ProtoWriter dest)
    {
        string val = obj.characterID;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        // minSpawn and maxSpawn are written independently, with no check that one is below the
        // other.
        int num = obj.minSpawn;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }

        int num2 = obj.maxSpawn;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        // startRate and endRate, fields 4 and 5, are floats.
        float num3 = obj.startRate;
        if (num3 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num3, dest);
        }

        float num4 = obj.endRate;
        if (num4 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num4, dest);
        }

        // spawnLimit, field 6, is the last field.
        int num5 = obj.spawnLimit;
        if (num5 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num5, dest);
        }
    }

    /// <summary>
    /// Fills the AISpawnData passed in from fields 1 to 6, skipping other numbers. It is called
    /// once per element of the four AIData arrays.
    /// </summary>
    private static global::AISpawnData Read(global::AISpawnData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    source.SkipField();
                                    continue;
                                }

                                // Field 6, spawnLimit, is an int32 varint.
                                obj.spawnLimit = source.ReadInt32();
                                continue;
                            }

                            // Fields 5 and 4, endRate and startRate, are read with ReadSingle.
                            obj.endRate = source.ReadSingle();
                            continue;
                        }

                        obj.startRate = source.ReadSingle();
                        continue;
                    }

                    obj.maxSpawn = source.ReadInt32();
                    continue;
                }

                obj.minSpawn = source.ReadInt32();
                continue;
            }

            obj.characterID = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes one unit entry as characterID string plus percentage, minLevel and maxLevel varints.
    /// The values are written as given: a percentage of 0 is omitted, and any other int, including
    /// a negative one, is written.
    /// </summary>
    private static void Write(global::GatchaUnitData obj, global::ProtoBuf.ProtoWriter dest)
    {
        string val = obj.characterID;
        if (val != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val, dest);
        }

        // percentage is an int varint, not a float, so a fractional share cannot be carried here.
        int num = obj.percentage;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }

        int num2 = obj.minLevel;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        int num3 = obj.maxLevel;
        if (num3 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }
    }

    /// <summary>
    /// Fills the GatchaUnitData passed in from fields 1 to 4, skipping other numbers.
    /// </summary>
    private static global::GatchaUnitData Read(global::GatchaUnitData obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            source.SkipField();
                            continue;
                        }

                        obj.maxLevel = source.ReadInt32();
                        continue;
                    }

                    obj.minLevel = source.ReadInt32();
                    continue;
                }

                // Field 2, percentage, is read as int32.
                obj.percentage = source.ReadInt32();
                continue;
            }

            obj.characterID = source.ReadString();
        }

        return obj;
    }

    /// <summary>
    /// Writes one character upgrade level as 10 optional fields. Fields 1 to 4 (requiredExperience,
    /// requiredCash, baseDeployValue, baseAttack) are varints, and fields 5 to 10 are Fixed32
    /// floats.
    /// </summary>
    private static void Write(global::CharacterUpgrade obj, global::ProtoBuf.ProtoWriter dest)
    {
        int num = obj.requiredExperience;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }

        int num2 = obj.requiredCash;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }

        int num3 = obj.baseDeployValue;
        if (num3 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }

        // baseAttack is an int here, written as a varint, whereas CharacterData writes its
        // baseAttack as a float.
        int num4 = obj.baseAttack;
        if (num4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        }

        float num5 = obj.baseHitpoints;
        if (num5 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num5, dest);
        }

        // basedAttackSpeed, field 6, is a float; the name is used exactly as the member is
        // spelled.
        float num6 = obj.basedAttackSpeed;
        if (num6 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num6, dest);
        }

        float num7 = obj.baseMovementSpeed;
        if (num7 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num7, dest);
        }

        float num8 = obj.generationRate;
        if (num8 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num8, dest);
        }

        float num9 = obj.baseAttackRange;
        if (num9 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num9, dest);
        }

        // baseAttackDelay, field 10, is the last field.
        float num10 = obj.baseAttackDelay;
        if (num10 != 0f)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(num10, dest);
        }
    }

    /// <summary>
    /// Fills the CharacterUpgrade passed in from fields 1 to 10, skipping other numbers. It is the
    /// reader behind every element of CharacterData.upgrades.
    /// </summary>
    private static global::CharacterUpgrade Read(global::CharacterUpgrade obj, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    if (num != 7)
                                    {
                                        if (num != 8)
                                        {
                                            if (num != 9)
                                            {
                                                if (num != 10)
                                                {
                                                    // Numbers above 10 are discarded.
                                                    source.SkipField();
                                                    continue;
                                                }

                                                obj.baseAttackDelay = source.ReadSingle();
                                                continue;
                                            }

                                            obj.baseAttackRange = source.ReadSingle();
                                            continue;
                                        }

                                        // Field 8, generationRate, is read as a float, like the
                                        // other fields from 5 to 10.
                                        obj.generationRate = source.ReadSingle();
                                        continue;
                                    }

                                    obj.baseMovementSpeed = source.ReadSingle();
                                    continue;
                                }

                                obj.basedAttackSpeed = source.ReadSingle();
                                continue;
                            }

                            obj.baseHitpoints = source.ReadSingle();
                            continue;
                        }

                        // Field 4, baseAttack, is read as int32, matching the varint this type
                        // writes for it.
                        obj.baseAttack = source.ReadInt32();
                        continue;
                    }

                    obj.baseDeployValue = source.ReadInt32();
                    continue;
                }

                obj.requiredCash = source.ReadInt32();
                continue;
            }

            // Field 1, requiredExperience, is an int32 varint.
            obj.requiredExperience = source.ReadInt32();
        }

        return obj;
    }

    /// <summary>
    /// Returns the type's index in knownTypes, which becomes the key passed to Serialize and
    /// Deserialize. The lookup compares types exactly, so a type not listed, including a subclass
    /// of a listed one, yields -1.
    /// </summary>
    protected override int GetKeyImpl(global::System.Type type)
    {
        // The cast to IList gives access to IndexOf on the array, which returns -1 when nothing
        // matches.
        return ((global::System.Collections.IList)knownTypes).IndexOf(type);
    }

    /// <summary>
    /// Dispatches on the key from GetKeyImpl, casting value to the type at that index in
    /// knownTypes. The case numbers must stay in step with that array, because a mismatched case
    /// would attempt the wrong cast. A key outside 0 to 20 matches no case and writes nothing.
    /// </summary>
    protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest)
    {
        switch (key)
        {
            case 0:
                Write((global::TranslationData)value, dest);
                break;
            case 1:
                // Key 1 writes a whole GameDatabase, which nests every other type except
                // TranslationData.
                Write((global::GameDatabase)value, dest);
                break;
            case 2:
                Write((global::CharacterSetData)value, dest);
                break;
            case 3:
                Write((global::StageData)value, dest);
                break;
            case 4:
                // Key 4 sends the value to Write(PlayerData), which rejects subclasses through its
                // exact-type check.
                Write((global::PlayerData)value, dest);
                break;
            case 5:
                Write((global::TowerData)value, dest);
                break;
            case 6:
                Write((global::UpgradeData)value, dest);
                break;
            case 7:
                Write((global::WalletLevel)value, dest);
                break;
            case 8:
                // Key 8 reaches Write(ItemData), which also checks the exact type.
                Write((global::ItemData)value, dest);
                break;
            case 9:
                Write((global::AIData)value, dest);
                break;
            case 10:
                Write((global::StampData)value, dest);
                break;
            case 11:
                Write((global::GatchaCategoryData)value, dest);
                break;
            case 12:
                Write((global::CharacterData)value, dest);
                break;
            case 13:
                Write((global::StageProgress)value, dest);
                break;
            case 14:
                Write((global::CharacterUpgradeData)value, dest);
                break;
            case 15:
                Write((global::CharacterItemData)value, dest);
                break;
            case 16:
                Write((global::ValueData)value, dest);
                break;
            case 17:
                Write((global::TowerUpgradeData)value, dest);
                break;
            case 18:
                Write((global::AISpawnData)value, dest);
                break;
            case 19:
                Write((global::GatchaUnitData)value, dest);
                break;
            case 20:
                Write((global::CharacterUpgrade)value, dest);
                break;
        }
    }

    /// <summary>
    /// Dispatches by the same keys as Serialize and returns the filled object. value is an existing
    /// instance to read into, or null for a fresh read. Keys 1, 4 and 8 cast value directly because
    /// their Read methods accept null and create the object; the other keys go through a helper
    /// that first replaces null with a default value.
    /// </summary>
    protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
    {
        switch (key)
        {
            case 0:
                return DeserializeTranslationData(value, source);
            case 1:
                // A null value cast to GameDatabase stays null, and Read(GameDatabase) then
                // creates the object.
                return Read((global::GameDatabase)value, source);
            case 2:
                return DeserializeCharacterSetData(value, source);
            case 3:
                return DeserializeStageData(value, source);
            case 4:
                // The same null-tolerant path as key 1: Read(PlayerData) creates the player when
                // value is null.
                return Read((global::PlayerData)value, source);
            case 5:
                return DeserializeTowerData(value, source);
            case 6:
                return DeserializeUpgradeData(value, source);
            case 7:
                return DeserializeWalletLevel(value, source);
            case 8:
                // Read(ItemData) creates the item when value is null, so no helper is needed.
                return Read((global::ItemData)value, source);
            case 9:
                return DeserializeAIData(value, source);
            case 10:
                return DeserializeStampData(value, source);
            case 11:
                return DeserializeGatchaCategoryData(value, source);
            case 12:
                return DeserializeCharacterData(value, source);
            case 13:
                return DeserializeStageProgress(value, source);
            case 14:
                return DeserializeCharacterUpgradeData(value, source);
            case 15:
                return DeserializeCharacterItemData(value, source);
            case 16:
                return DeserializeValueData(value, source);
            case 17:
                return DeserializeTowerUpgradeData(value, source);
            case 18:
                return DeserializeAISpawnData(value, source);
            case 19:
                return DeserializeGatchaUnitData(value, source);
            case 20:
                return DeserializeCharacterUpgrade(value, source);
            default:
                // An unknown key returns null and reads nothing from the source.
                return null;
        }
    }

    /// <summary>
    /// Bridges an object-typed target to Read(TranslationData). A null target is replaced by
    /// default(TranslationData) rather than cast, and otherwise the target is cast and filled;
    /// either way the result is returned as object.
    /// </summary>
    internal static object DeserializeTranslationData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::TranslationData), source);
        }

        // A target of any other type fails this cast, so value must be a TranslationData whenever
        // it is not null.
        return Read((global::TranslationData)obj, source);
    }

    /// <summary>
    /// Same bridge for CharacterSetData: null becomes default(CharacterSetData), and anything else
    /// is cast and read into, with field-2 runs appended to its existing characters.
    /// </summary>
    internal static object DeserializeCharacterSetData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::CharacterSetData), source);
        }

        return Read((global::CharacterSetData)obj, source);
    }

    /// <summary>
    /// Bridge for StageData. When an existing stage is passed, fields present in the stream
    /// overwrite its members and characterUnlocked is extended.
    /// </summary>
    internal static object DeserializeStageData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::StageData), source);
        }

        return Read((global::StageData)obj, source);
    }

    /// <summary>
    /// Bridge for TowerData. A non-null target keeps any member the stream does not mention, and
    /// its upgrades array grows by each field-9 run.
    /// </summary>
    internal static object DeserializeTowerData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::TowerData), source);
        }

        return Read((global::TowerData)obj, source);
    }

    /// <summary>
    /// Bridge for UpgradeData. With a null target the read starts from default, so absent fields
    /// come back as zero.
    /// </summary>
    internal static object DeserializeUpgradeData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::UpgradeData), source);
        }

        return Read((global::UpgradeData)obj, source);
    }

    /// <summary>
    /// Bridge for WalletLevel; the null case starts from default(WalletLevel).
    /// </summary>
    internal static object DeserializeWalletLevel(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::WalletLevel), source);
        }

        return Read((global::WalletLevel)obj, source);
    }

    /// <summary>
    /// Bridge for AIData. An existing target's four spawn arrays are each extended by the runs
    /// found in the stream.
    /// </summary>
    internal static object DeserializeAIData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::AIData), source);
        }

        return Read((global::AIData)obj, source);
    }

    /// <summary>
    /// Bridge for StampData. Reading into an existing stamp appends the new item ids after its
    /// current ones.
    /// </summary>
    internal static object DeserializeStampData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::StampData), source);
        }

        return Read((global::StampData)obj, source);
    }

    /// <summary>
    /// Bridge for GatchaCategoryData; units from the stream are appended to any units the target
    /// already holds.
    /// </summary>
    internal static object DeserializeGatchaCategoryData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::GatchaCategoryData), source);
        }

        return Read((global::GatchaCategoryData)obj, source);
    }

    /// <summary>
    /// Bridge for CharacterData, whose reader handles 19 fields and appends upgrades.
    /// </summary>
    internal static object DeserializeCharacterData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::CharacterData), source);
        }

        return Read((global::CharacterData)obj, source);
    }

    /// <summary>
    /// Bridge for StageProgress. A stream without field 2 leaves isUnlocked as the target had it.
    /// </summary>
    internal static object DeserializeStageProgress(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::StageProgress), source);
        }

        return Read((global::StageProgress)obj, source);
    }

    /// <summary>
    /// Bridge for CharacterUpgradeData, a three-field record.
    /// </summary>
    internal static object DeserializeCharacterUpgradeData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::CharacterUpgradeData), source);
        }

        return Read((global::CharacterUpgradeData)obj, source);
    }

    /// <summary>
    /// Bridge for CharacterItemData. The null case starts with exp at 0 and both ints at 0.
    /// </summary>
    internal static object DeserializeCharacterItemData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::CharacterItemData), source);
        }

        return Read((global::CharacterItemData)obj, source);
    }

    /// <summary>
    /// Bridge for ValueData. Only the slots present in the stream are changed on an existing
    /// target.
    /// </summary>
    internal static object DeserializeValueData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::ValueData), source);
        }

        return Read((global::ValueData)obj, source);
    }

    /// <summary>
    /// Bridge for TowerUpgradeData, whose field numbers differ from those of TowerData.
    /// </summary>
    internal static object DeserializeTowerUpgradeData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::TowerUpgradeData), source);
        }

        return Read((global::TowerUpgradeData)obj, source);
    }

    /// <summary>
    /// Bridge for AISpawnData, the element type of the four AIData arrays.
    /// </summary>
    internal static object DeserializeAISpawnData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::AISpawnData), source);
        }

        return Read((global::AISpawnData)obj, source);
    }

    /// <summary>
    /// Bridge for GatchaUnitData; percentage and levels stay 0 unless their fields arrive.
    /// </summary>
    internal static object DeserializeGatchaUnitData(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::GatchaUnitData), source);
        }

        return Read((global::GatchaUnitData)obj, source);
    }

    /// <summary>
    /// Bridge for CharacterUpgrade, the last key, 20, in knownTypes and in both switches.
    /// </summary>
    internal static object DeserializeCharacterUpgrade(object obj, global::ProtoBuf.ProtoReader source)
    {
        if (obj == null)
        {
            return Read(default(global::CharacterUpgrade), source);
        }

        return Read((global::CharacterUpgrade)obj, source);
    }
}
