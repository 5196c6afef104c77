#!/usr/bin/env python3
# Writes MoTV1DRes.dll, the stand-in skin file: a zip archive of blank placeholder bitmaps, one
# "<id>.bmp" (24-bit BMP) for every bitmap id the program loads, each at the size its layout needs.
# Faces of buttons hold 4 state images side by side (normal, over, pressed, disabled: flat greys);
# button masks are black with the key colour (white) only at (0,0), except 1138 (volume up and
# channel up), which ControlPanel keys at its top-right pixel and so has white only there; cap
# masks are all black (GDI masks: white is cut); the navigation pad mask carries DataPanel's five
# key colours.
import struct, zipfile, zlib

def bmp(w, h, px):
    row = (w * 3 + 3) & ~3
    data = bytearray()
    for y in range(h - 1, -1, -1):
        line = bytearray()
        for x in range(w):
            r, g, b = px(x, y)
            line += bytes((b, g, r))
        data += line + b'\0' * (row - len(line))
    hdr = struct.pack('<2sIHHI', b'BM', 54 + len(data), 0, 0, 54)
    info = struct.pack('<IiiHHIIiiII', 40, w, h, 1, 24, 0, len(data), 3780, 3780, 0, 0)
    return hdr + info + bytes(data)

def flat(c): return lambda x, y: c
BG, BAR, LOGO = (0x30, 0x30, 0x30), (0x50, 0x50, 0x58), (0x68, 0x68, 0x70)
STATES = [(0x90, 0x90, 0x90), (0xB0, 0xB0, 0xB0), (0x70, 0x70, 0x70), (0x48, 0x48, 0x48)]
def face(w):   # w = width of one state image
    return lambda x, y: STATES[min(x // w, 3)]
def mask(x, y): return (255, 255, 255) if (x, y) == (0, 0) else (0, 0, 0)
def mask_tr(x, y): return mask(24 - x, y)   # 1138 is 25 wide: key at (24,0)
def navimask(w, h):   # DataPanel clrKeyNavi_*: enter centre, up/down/left/right around it
    def px(x, y):
        if w // 3 <= x < 2 * w // 3 and h // 3 <= y < 2 * h // 3: return (0xFF, 0xFF, 0x00)
        if x < w // 3: return (0x00, 0xFF, 0x00)
        if x >= 2 * w // 3: return (0xC0, 0xC0, 0x00)
        return (0xFF, 0x40, 0x40) if y < h // 3 else (0x00, 0x00, 0xFF)
    return px

S = {}
def add(ids, w, h, px):
    for i in ids: S[i] = (w, h, px)
# title bar (1002 left, 1004 centre, 1003 right, 1099 logo) and status bar (1005, 1007, 1006, 1001, 1100)
add([1002, 1003, 1005, 1006], 12, 28, flat(BAR)); add([1004, 1007], 8, 28, flat(BAR))
add([1034, 1035, 1036, 1037], 12, 28, flat((0, 0, 0)))
add([1099, 1001], 96, 20, flat(LOGO)); add([1100], 48, 20, flat(LOGO))
# title buttons: help, maximize, exit, minimize, size down, size up; their mask 1008
add([1013, 1014, 1015, 1016, 1102, 1103], 4 * 20, 20, face(20)); add([1008], 20, 20, mask)
# expand bars: up/down bar 16 high (1025 strip), left/right bar 16 wide (1020 strip)
add([1025], 8, 16, flat(BAR)); add([1018, 1019, 1023, 1024], 16, 16, flat(BAR)); add([1021, 1022], 32, 16, flat(LOGO))
add([1020], 16, 8, flat(BAR)); add([1026, 1027, 1028, 1029], 16, 16, flat(BAR)); add([1017, 1030], 16, 32, flat(LOGO))
# signal levels 0-3, window body background
add([1067, 1068, 1069, 1070], 40, 24, flat(LOGO)); add([1077], 8, 8, flat(BG))
# control panel (MainApp.RESID_*, 1104-1142)
add([1104], 8, 65, flat(BG))
for i, w, h in [(1105, 38, 27), (1106, 38, 27), (1107, 75, 27), (1108, 95, 27), (1109, 38, 27), (1110, 38, 27),
                (1111, 75, 27), (1112, 95, 27), (1120, 25, 22), (1121, 25, 22), (1122, 32, 21), (1123, 48, 21),
                (1124, 32, 21), (1125, 48, 21), (1126, 40, 21), (1127, 48, 21), (1128, 40, 21), (1129, 40, 21),
                (1130, 25, 22), (1131, 21, 22), (1132, 25, 22)] + [(1113 + k, 37, 21) for k in range(7)]:
    add([i], 4 * w, h, face(w))
add([1133], 21, 13, flat(STATES[1]))
for i, w, h in [(1134, 38, 27), (1135, 75, 27), (1136, 95, 27), (1137, 25, 22), (1139, 32, 21),
                (1140, 48, 21), (1141, 40, 21), (1142, 25, 102)]:
    add([i], w, h, mask)
add([1138], 25, 22, mask_tr)
# data panel (1143-1159)
add([1143], 25, 8, flat(BAR)); add([1144], 8, 68, flat(BAR)); add([1145], 8, 8, flat(BG))
add([1146, 1147], 181, 68, flat(BAR))
add([1148, 1149, 1150], 4 * 25, 102, face(25)); add([1151, 1152], 4 * 40, 21, face(40))
add([1153], 66, 39, navimask(66, 39)); add([1154], 66, 39, flat(STATES[0]))
add([1155, 1156, 1157, 1158, 1159], 66, 39, flat(STATES[2]))

with zipfile.ZipFile('MoTV1DRes.dll', 'w', zipfile.ZIP_DEFLATED) as z:
    z.comment = b'Stand-in skin file: blank placeholder bitmaps <id>.bmp (see make_MoTV1DRes.py)'
    for i in sorted(S):
        w, h, px = S[i]
        zi = zipfile.ZipInfo('%d.bmp' % i, (2000, 1, 1, 0, 0, 0))
        zi.compress_type = zipfile.ZIP_DEFLATED
        z.writestr(zi, bmp(w, h, px))
print(len(S), 'bitmaps')
