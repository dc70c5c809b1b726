#!/usr/bin/env python3
"""Writes the stand-in game beside this script, in place of the real game (a host program that is
not rebuilt here): PCBS2.exe, blank and 583680 bytes long, and PCBS2_Data/resources.assets, a Unity
serialized file of format 22, little-endian and without type trees, that holds the MonoBehaviour
LanguageSource at path ID 75662, another MonoBehaviour and a TextAsset. It also writes the
placeholder payload src/LanguageSource-resources.assets-75662.dat: the base fields of a
MonoBehaviour named LanguageSource."""
import os
import struct

HERE = os.path.dirname(os.path.abspath(__file__))
SCRIPT = (1, 11500000)  # each MonoBehaviour's MonoScript: the external file's index and a path ID


def align(data, size):
    return data + b"\0" * (-len(data) % size)


def string(text):
    raw = text.encode("utf-8")
    return align(struct.pack("<i", len(raw)) + raw, 4)


def mono_behaviour(name, fields=b""):
    return align(struct.pack("<iqB", 0, 0, 1), 4) + struct.pack("<iq", *SCRIPT) + string(name) + fields


def serialized_file(version, objects):
    """objects: (path ID, type index, bytes); the types are two MonoBehaviours and a TextAsset."""
    meta = version.encode() + b"\0" + struct.pack("<iB", 19, 0)
    types = [(114, 0), (114, 1), (49, -1)]
    meta += struct.pack("<i", len(types))
    for class_id, script_index in types:
        meta += struct.pack("<iBh", class_id, 0, script_index)
        meta += (bytes([script_index + 1]) * 16 if class_id == 114 else b"") + bytes([class_id]) * 16
    meta += struct.pack("<i", len(objects))
    data = b""
    for path_id, type_index, body in objects:
        data = align(data, 8)
        meta = align(meta, 4) + struct.pack("<qqIi", path_id, len(data), len(body), type_index)
        data += body
    meta += struct.pack("<i", 2) + b"".join(struct.pack("<iq", 1, SCRIPT[1] + i) for i in range(2))
    meta += struct.pack("<i", 1) + b"\0" + bytes(16) + struct.pack("<i", 0) + b"globalgamemanagers.assets\0"
    meta += struct.pack("<i", 0) + b"\0"  # no reference types, empty user information
    data_offset = (48 + len(meta) + 15) // 16 * 16
    header = struct.pack(">IIIIB3xIqqq", 0, 0, 22, 0, 0, len(meta), data_offset + len(data), data_offset, 0)
    return align(header + meta, 16) + data


def write(path, data):
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f:
        f.write(data)


write(os.path.join(HERE, "PCBS2.exe"), bytes(583680))
write(os.path.join(HERE, "PCBS2_Data", "resources.assets"), serialized_file("2021.3.16f1", [
    (1, 2, string("credits") + string("PC Building Simulator 2\nstand-in game\n")),
    (2, 1, mono_behaviour("GameSettings", struct.pack("<if", 1, 0.5))),
    (75662, 0, mono_behaviour("LanguageSource", string("English") + string("Build a PC")))]))
write(os.path.join(HERE, "..", "..", "src", "LanguageSource-resources.assets-75662.dat"), mono_behaviour("LanguageSource"))
